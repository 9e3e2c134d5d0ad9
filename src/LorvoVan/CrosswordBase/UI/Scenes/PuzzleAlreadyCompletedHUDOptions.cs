/*
 * Builds the alert shown for an already completed puzzle: a localized message with play-again and
 * view buttons in vertical style.
 */
using System;
using Brametor.Common.Scenes;

namespace LorvoVan.CrosswordBase.UI.Scenes
{
	/// <summary>
	/// Puzzle already completed alert.
	/// </summary>
	public static class PuzzleAlreadyCompletedHUDOptions
	{
		/// <summary>
		/// Each button runs the action passed in, and tapOutsideAction handles taps outside the
		/// alert.
		/// </summary>
		public static HUDOptions Make(Action playAction, Action viewAction, Action tapOutsideAction)
		{
			return new HUDOptions {
				Message = Localization.Get("PuzzleAlreadyCompleted", true),
				Bt1 = new ButtonSetup 
				{
					Text = Localization.Get("PlayAgain", true),
					Action = playAction
				},
				Bt2 = new ButtonSetup 
				{
					Text = Localization.Get("View", true),
					Action = viewAction
				},
				Style = HUDOptions.HUDStyle.Vertical,
				TappedOutsideAction = tapOutsideAction
			};
		}
	}
}
