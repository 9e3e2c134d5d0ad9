/*
 * Builds the HUD options shown when the puzzle is fully filled but has wrong cells, choosing
 * singular or plural localized texts by the count.
 */
using System;
using Brametor.Common.Scenes;

namespace LorvoVan.CrosswordBase.UI.Scenes {
	public static class PuzzleFilledIncorrectlyHUDOptions {
		public static HUDOptions Make(int incorrectCellCount, Action yesAction, Action noAction) {

			string errorMessage = null;
			string yesMessage = null;
			// Only exactly one wrong cell uses the singular texts; any other count, including zero
			// or negative, takes the plural branch, e.g. 3 is formatted into the plural message.
			if (incorrectCellCount == 1) {
				errorMessage = Localization.Get("PuzzleFilledWithErrors_Singular", true);
				yesMessage = Localization.Get("ShowErrorsSingular", true);
			} else {
				errorMessage = Localization.Format("PuzzleFilledWithErrors_Plural", incorrectCellCount);
				yesMessage = Localization.Get("ShowErrorsPlural", true);
			}

			return new HUDOptions() {
				Title = Localization.Get("AlmostThere", true),
				Message = errorMessage,
				Bt1 = new ButtonSetup() { Text = yesMessage, Action = yesAction, ActionDelay = 0.15f },
				Bt2 = new ButtonSetup() { Text = Localization.Get("Continue", true), Action = noAction, ActionDelay = 0.15f },
				Style = HUDOptions.HUDStyle.IncentivizedVerticalRed,
			};
		}
	}
}
