/*
 * Keeps the app's first-install UTC date in PlayerPrefs as a tick count and reports whether this
 * run created it. Constructing an instance reads any stored date. Only when no date is stored and
 * the supplied date has UTC kind is the supplied date saved and the instance marked as a new
 * install. PlayerPrefs errors are logged and treated as no stored value.
 */
using System;
using Brametor.Common.Install.API;
using UnityEngine;
using Brametor.Common.Utils;

namespace Brametor.Common.Install.Impl
{
	public class Installation : IInstallation
	{
		public Installation () : this (DateTime.UtcNow)
		{
		}

		private readonly string utcInstallDatePlayerPrefsKey = "com.lorvovan.common.install.utcinstalldate";
		
		public Installation (DateTime installDate)
		{
			UTCInstallDate = installDate;
		}
		
		public bool IsPersisted {
			get {
				return IsPersistedToTisk ();
			}
		}

		private DateTime? _UTCInstallDate;

		public DateTime UTCInstallDate {
			get {
				// DateTime.MinValue stands for "no date": nothing was stored and the supplied date
				// was not UTC.
				return _UTCInstallDate ?? DateTime.MinValue;
			}
			private set {
				_UTCInstallDate = ReadPersistedUTCInstallDateFromDisk ();

				// A date with Local or Unspecified kind is never stored, so a later run still
				// finds no key.
				if (_UTCInstallDate == null && value.Kind == DateTimeKind.Utc) {
					IsNewInstall = true;
					_UTCInstallDate = value;
					
					PersistCurrentUTCInstallDateToDisk ();
				}
			}
		}
		
		public bool IsNewInstall {
			get;
			private set;
		}

		private DateTime? ReadPersistedUTCInstallDateFromDisk ()
		{
			DateTime? result = null;
			
			try {
				if (PlayerPrefs.HasKey (utcInstallDatePlayerPrefsKey)) {
					result = new DateTime (PlayerPrefsHelper.GetLong (utcInstallDatePlayerPrefsKey));
				}
			} catch (Exception e) {
				Debug.LogException (e);
			}
			
			return result;
		}
		
		private void PersistCurrentUTCInstallDateToDisk ()
		{
			try {
				PlayerPrefsHelper.SetLong (utcInstallDatePlayerPrefsKey, UTCInstallDate.Ticks);
			} catch (Exception e) {
				Debug.LogException (e);
			}
		}
		
		private bool IsPersistedToTisk ()
		{
			bool result = false;
			
			try {
				result = PlayerPrefs.HasKey (utcInstallDatePlayerPrefsKey);
			} catch (Exception e) {
				Debug.LogException (e);
			}
			
			return result;
		}
	}
}
