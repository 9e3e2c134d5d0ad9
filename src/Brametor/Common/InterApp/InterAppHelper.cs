/*
 * Translates app numbers into Android package names and passes install checks and link opening to
 * the Android helper. GetPackageName throws InvalidOperationException for any app number without a
 * case, so CanOpenApp throws for such numbers rather than returning false.
 */
using Brametor.Common.App;
using Brametor.Common.Utils;
using UnityEngine;

namespace Brametor.Common.InterApp
{
	public static class InterAppHelper
	{
		public static bool CanOpenApp (LorvoVanAppNumber app)
		{
			return InterAppHelperAndroid.CanOpenApp (GetPackageName (app));
		}

		public static void OpenApp (LorvoVanAppNumber app)
		{
		}

		public static void OpenAppLink (InterAppLink link)
		{
			// The Android helper opens only the link's ExternalURL; its AppURL is not used.
			InterAppHelperAndroid.OpenAppLink (link);
		}

		public static string GetPackageName (LorvoVanAppNumber app)
		{
			//NOTE:: Android package names

			switch (app) {
			case LorvoVanAppNumber.CasualMahjong:
				return "com.quanelio.games.casualmahjong";

			case LorvoVanAppNumber.KlondikeSolitaire:
				return "com.quanelio.games.klondikesolitaire";

			case LorvoVanAppNumber.BrametorMahjong:
				return "mobi.lorvovan.brametormahjong";
			case LorvoVanAppNumber.PalavrasCruzadas:
				return "mobi.lorvovan.crossword";
			case LorvoVanAppNumber.BrametorCrossword:
				return "mobi.lorvovan.crossword.en";
            case LorvoVanAppNumber.MahjongSolitaire:
                return "mobi.lorvovan.mahjongsolitaire";

			default:
				throw new System.InvalidOperationException ();
			}
		}
	}
}
