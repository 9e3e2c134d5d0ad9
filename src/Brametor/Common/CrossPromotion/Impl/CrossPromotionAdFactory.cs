using Brametor.Common.App;
using Brametor.Common.CrossPromotion.API;
using UnityEngine;

namespace Brametor.Common.CrossPromotion.Impl
{
	public static class CrossPromotionAdFactory
	{
		public static ICrossPromotionAd MakeCrossPromotionAd (LorvoVanAppNumber appNumber)
		{
			// CasualMahjong, for example, has no case in the lookup below, so the lookup returns
			// null and this call throws.
			ICrossPromotionAd ad = GetCrossPromotionAdOrDefault (appNumber);
			if (ad == null) {
				throw new System.InvalidOperationException ("Received 'appNumber' not supported for current platform.");
			}
			return ad;
		}

		//NOTE:: Android by default and for now...
		private static ICrossPromotionAd GetCrossPromotionAdOrDefault (LorvoVanAppNumber appNumber)
		{
			switch (appNumber) {
			case LorvoVanAppNumber.KlondikeSolitaire:
				return new CrossPromotionAd (appNumber,
					"market://details?id=com.quanelio.games.klondikesolitaire");
			case LorvoVanAppNumber.BrametorMahjong:
				return new CrossPromotionAd (appNumber,
					"market://details?id=mobi.lorvovan.brametormahjong");
			case LorvoVanAppNumber.BrametorCrossword:
				return new CrossPromotionAd (appNumber,
					"market://details?id=mobi.lorvovan.crossword.en", SystemLanguage.English);
			case LorvoVanAppNumber.PalavrasCruzadas:
				return new CrossPromotionAd (appNumber,
					"market://details?id=mobi.lorvovan.crossword", SystemLanguage.Portuguese);


			default:
				return null;
			}
		}
	}
}
