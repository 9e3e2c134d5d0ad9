/*
 * Builds a horizontal Yes/No confirmation HUD for revealing everything, with no title and a
 * separate action for tapping outside it.
 */
using System;
using Brametor.Common.Scenes;

namespace LorvoVan.CrosswordBase.UI.Scenes {
	public static class RevealAllConfirmationHUDOptions {
		public static HUDOptions Make(Action yesAction, Action noAction, Action tapOutsideAction) {

			string revealAllMessage = Localization.Get("RevealAll_", true);

			// Unlike the incorrect-fill HUD, neither button sets an ActionDelay.
			return new HUDOptions() {
				Message = revealAllMessage,
				Bt1 = new ButtonSetup() { Text = Localization.Get("Yes", true), Action = yesAction },
				Bt2 = new ButtonSetup() { Text = Localization.Get("No", true), Action = noAction },
				Style = HUDOptions.HUDStyle.Horizontal,
				TappedOutsideAction = tapOutsideAction,
			};
		}

	}
}
