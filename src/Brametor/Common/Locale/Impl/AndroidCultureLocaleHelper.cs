/*
 * Reads the language and country of the default Java locale through Android calls and maps them to
 * one of three culture locales. English with country GB or 150 maps to EN_UK, and Portuguese maps
 * to PT. Everything else falls back to EN_US, including runs off Android, where both reads return
 * null.
 */
using Brametor.Common.Locale.API;
using UnityEngine;
using System;

namespace Brametor.Common.Locale.Impl
{
	public class AndroidCultureLocaleHelper : ICultureLocaleHelper
	{
		private readonly CultureLocaleAndroidProxy cultureLocaleAndroidProxy;

		public AndroidCultureLocaleHelper ()
		{
			cultureLocaleAndroidProxy = new CultureLocaleAndroidProxy ();
		}

		public CultureLocale CurrentCultureLocale {
			get {
				CultureLocale cultureLocale = CultureLocale.EN_US;
				string localeLanguage = cultureLocaleAndroidProxy.GetLocaleLanguage ();
				string localeCountry = cultureLocaleAndroidProxy.GetLocaleCountry ();

				if (!string.IsNullOrEmpty (localeLanguage)) {
					// Inputs are lowercased before comparing, so "EN" with "Gb" still gives EN_UK.
					// English with any other country, or none, stays EN_US.
					if (string.Equals ("en", localeLanguage.ToLower ())) {
						if (!string.IsNullOrEmpty (localeCountry)) {
							if (string.Equals ("gb", localeCountry.ToLower ()) || string.Equals ("150", localeCountry.ToLower ())) {
								cultureLocale = CultureLocale.EN_UK;
							}
						}
					} else if (string.Equals ("pt", localeLanguage.ToLower ())) {
						cultureLocale = CultureLocale.PT;
					}
				}
				return cultureLocale;
			}
		}
	}

	internal class CultureLocaleAndroidProxy
	{
		public CultureLocaleAndroidProxy ()
		{
		}

		public string GetLocaleLanguage ()
		{
			if (Application.platform == RuntimePlatform.Android) {
				using (var localeClass = new AndroidJavaClass ("java.util.Locale")) {
					// An exception from the Java call is logged, and the method then falls through
					// to return null.
					try {
						return localeClass.CallStatic<AndroidJavaObject> ("getDefault").Call<string> ("getLanguage");
					} catch (Exception e) {
						Debug.LogException (e);
					}
				}
			}
			return null;
		}

		public string GetLocaleCountry ()
		{
			if (Application.platform == RuntimePlatform.Android) {
				using (var localeClass = new AndroidJavaClass ("java.util.Locale")) {
					try {
						return localeClass.CallStatic<AndroidJavaObject> ("getDefault").Call<string> ("getCountry");
					} catch (Exception e) {
						Debug.LogException (e);
					}
				}
			}
			return null;
		}
	}
}
