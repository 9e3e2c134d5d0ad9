/*
 * Shows a two-choice feedback prompt and turns each button tap into a Positive or Negative event.
 * The back button is routed to HandleTapOutside, and taps are forwarded only while the base
 * class's ForwardButtonEvents flag is true.
 */
#region Using Directives

using System;
using Brametor.Common.UI.HUDs.API;
using Brametor.Common.UI.HUDs.Impl;

#endregion

namespace LorvoVan.CrosswordBase.UI.HUDs
{
	public class UserPositiveNegativeFeedbackHUD : HUD
	{
		#region Events

		public event EventHandler Positive;
		public event EventHandler Negative;

		protected virtual void OnPositive(EventArgs e)
		{
			var handler = Positive;
			if (handler != null) handler(this, e);
		}

		protected virtual void OnNegative(EventArgs e)
		{
			var handler = Negative;
			if (handler != null) handler(this, e);
		}

		#endregion

		public override void OnBackButtonPressed()
		{
			HandleTapOutside();
		}

		public override void OnMenuButtonPressed()
		{
		}

		public void HandleBtPositiveClicked()
		{
			if (ForwardButtonEvents)
			{
				OnPositive(EventArgs.Empty);	
			}
		}

		public void HandleBtNegativeClicked()
		{
			if (ForwardButtonEvents)
			{
				OnNegative(EventArgs.Empty);	
			}
		}
	}
}
