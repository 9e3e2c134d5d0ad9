/*
 * Static helpers: in-app browser support is always reported as available, and URLs open through
 * Unity's Application.OpenURL.
 */
using UnityEngine;

namespace Brametor.Common.WebBrowser.Impl
{
	public static class WebBrowserHelper
	{
		public static bool InAppWebBrowserSupported()
		{
			return true;
		}

		public static void OpenURL(string url)
		{
			Application.OpenURL(url);	
		}
	}
}
