/*
 * Filters the given cross-promotion ads once, at construction. An ad is kept when its app cannot
 * be opened on this device and its language requirement, if any, equals the current system
 * language. Each request then returns a random ad from that filtered list. When more than one ad
 * remains, the index picked last is left out, so the same slot is not returned twice in a row.
 */
using System.Collections.Generic;
using System;
using Brametor.Common.CrossPromotion.API;
using Brametor.Common.AppLocalization;
using Brametor.Common.InterApp;
using UnityEngine;

namespace Brametor.Common.CrossPromotion.Impl
{
	public class CrossPromotionAdProvider: ICrossPromotionAdProvider
	{
		/// <summary>
		/// Static, so every provider instance shares it. Later picks avoid the last index shown,
		/// even when that index came from a different provider's list; -1 means none shown yet.
		/// </summary>
		private static int prevCrossPromotionAdIndex = -1;
		private readonly ISystemLanguageProvider systemLanguageProvider;
		private readonly IList<ICrossPromotionAd> availableCrossPromotionAds;

		public CrossPromotionAdProvider (ISystemLanguageProvider systemLanguageProvider, IList<ICrossPromotionAd> crossPromotionAds)
		{
			if (systemLanguageProvider == null) {
				throw new System.ArgumentNullException ("systemLanguageProvider");
			}
			if (crossPromotionAds == null) {
				throw new System.ArgumentNullException ("crossPromotionAds");
			}

			this.systemLanguageProvider = systemLanguageProvider;

			LogCrossPromotionAds ("Received Ads: ", crossPromotionAds);

			// The filter runs only here, so installs or language changes that happen after
			// construction do not alter this instance's list.
			availableCrossPromotionAds = GetAvailableCrossPromotionAds (crossPromotionAds);

			LogCrossPromotionAds ("Available Ads [CurrentSystemLanguage=" + systemLanguageProvider.CurrentSystemLanguage + "]: ", availableCrossPromotionAds);
		}

		public ICrossPromotionAd GetCrossPromotionAdOrDefault ()
		{
			ICrossPromotionAd ad = null;
			// With no available ads the method returns null and leaves the shared previous index
			// untouched.
			if (availableCrossPromotionAds.Count > 0) {
				int index = GenerateCrossPromotionAdIndex ();
				ad = availableCrossPromotionAds [index];
				prevCrossPromotionAdIndex = index;
			}
			Log ("Selected cross-promotion Ad: " + ad);
			return ad;
		}

		private IList<ICrossPromotionAd> GetAvailableCrossPromotionAds (IList<ICrossPromotionAd> crossPromotionAds)
		{
			var result = new List<ICrossPromotionAd> ();
			foreach (var ad in crossPromotionAds) {
				if (IsAvailableCrossPromotionAd (ad)) {
					result.Add (ad);
				}
			}
			return result;
		}

		private bool IsAvailableCrossPromotionAd (ICrossPromotionAd ad)
		{
			bool isAppInstalled = InterAppHelper.CanOpenApp (ad.AppNumber);
			// An ad without a required language matches any system language; an ad with one
			// matches only an equal current language.
			bool doesLanguageRequirementMatch = !ad.RequiredLanguage.HasValue || ad.RequiredLanguage.Value == systemLanguageProvider.CurrentSystemLanguage;

			return !isAppInstalled && doesLanguageRequirementMatch;
		}

		private int GenerateCrossPromotionAdIndex ()
		{
			var indexes = GetAvailableIndexes ();
			// Random.Range with int arguments excludes the upper bound, so this picks a position
			// from 0 to Count-1 in the candidate list, which is then mapped to an ad index.
			return indexes [UnityEngine.Random.Range (0, indexes.Count)];
		}

		private List<int> GetAvailableIndexes ()
		{
			// A single ad is returned even if it was the previous pick. This keeps the candidate
			// list from ever being empty, because with two or more ads at most one index is
			// excluded.
			if (availableCrossPromotionAds.Count == 1) {
				return new List<int>{ 0 };
			}

			// For three ads and a previous index of 1, the candidates are {0, 2}. If the previous
			// index was 5, coming from a longer list, nothing is excluded and all three indexes
			// remain.
			var result = new List<int> (availableCrossPromotionAds.Count);
			for (int index = 0; index < availableCrossPromotionAds.Count; index++) {
				if (index != prevCrossPromotionAdIndex) {
					result.Add (index);
				}
			}
			return result;
		}

		private void LogCrossPromotionAds (string prefix, IList<ICrossPromotionAd> crossPromotionAds)
		{
			foreach (var ad in crossPromotionAds) {
				Log (prefix + " " + ad);
			}
		}

		private void Log (string msg)
		{
		}
	}
}
