/*
 * Persists the last version whose what's-new content was shown, in PlayerPrefs under one fixed
 * key; any exception from PlayerPrefs is swallowed.
 */
using UnityEngine;
using Brametor.Common.WhatIsNew.API;

namespace Brametor.Common.WhatIsNew.Impl
{
	public class WhatIsNewPlayerPrefsGateway: IWhatIsNewGateway
	{
		private const string PlayerPrefsKeyWhatIsNewLastVersionShown = "com.lorvovan.common.whatisnew.LastVersionShown";

		public void SetLastVersionShown(string version)
		{
			try
			{
				PlayerPrefs.SetString(PlayerPrefsKeyWhatIsNewLastVersionShown, version);
			}
			catch {}
		}

		public string GetLastVersionShown()
		{
			try
			{
				// A missing key and a failed read both yield an empty string, so callers can treat
				// empty as never shown.
				return PlayerPrefs.HasKey(PlayerPrefsKeyWhatIsNewLastVersionShown) ?
					PlayerPrefs.GetString(PlayerPrefsKeyWhatIsNewLastVersionShown) : string.Empty;
			} 
			catch
			{
				return string.Empty;
			}
		}
	}
}
