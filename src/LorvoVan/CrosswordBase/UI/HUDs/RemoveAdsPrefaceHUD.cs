/*
 * Shows an ad-free offer with the price on a buy button, then dismisses itself after
 * visibleDuration unless Buy is tapped first. A flag checked under a lock lets only the first of
 * the two paths run. The auto path raises WillDismiss and dismisses after a further 0.75 delay.
 * The buy path raises BtBuyClicked and dismisses at once.
 */
using System;
using Brametor.Common.UI.HUDs.API;
using Brametor.Common.UI.HUDs.Impl;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.HUDs
{
    public class RemoveAdsPrefaceHUD: HUD
    {
        private readonly object _syncRoot = new object();
        public event EventHandler WillDismiss;
        public event EventHandler BtBuyClicked;

        public UILabel LbMessage;
        public UILabel LbBuyButton;

        string Price;

        /// <summary>
        /// Set by whichever path runs first, the timer or Buy. The other path then does nothing.
        /// </summary>
        bool dismissActionHandled;

        const float visibleDuration = 4f;

		public void Init(HUDSetup hudSetup, string price)
	    {
	        Price = price;
			Init(hudSetup);
		}

	    public override void OnBackButtonPressed()
	    {
	    }

	    public override void OnMenuButtonPressed()
	    {
	    }

	    protected override void Start()
		{
			base.Start();
            LbMessage.text = Localization.Get("WantAdFreeExperience_ANDROID_BBCODE");
            // Localization.Format puts the price into the localized template for the buy label.
            LbBuyButton.text = Localization.Format("Buy_Now_0_", Price);
            PerformAction(AutoDismissAction, visibleDuration);
		}

        private void AutoDismissAction()
        {
            lock (_syncRoot)
            {
                if (!dismissActionHandled)
                {
                    dismissActionHandled = true;
                    OnWillDismiss(EventArgs.Empty);
                    // A second delay separates WillDismiss from the actual Dismiss.
                    PerformAction(
                        () => {
                            Dismiss();
                        },
                        0.75f
                    );
                }
            }
        }

        protected virtual void OnWillDismiss(EventArgs e)
		{
			var handler = WillDismiss;
			if (handler != null)
				handler(this, e);
		}

        protected virtual void OnBtBuyClicked(EventArgs e)
        {
            var handler = BtBuyClicked;
            if (handler != null)
                handler(this, e);
        }


		public void HandleBtBuyClicked()
		{
            lock (_syncRoot)
            {
                // After the auto-dismiss has started, a Buy tap during the 0.75 delay is ignored.
                if (!dismissActionHandled)
                {
                    dismissActionHandled = true;
                    OnBtBuyClicked(EventArgs.Empty);
                    Dismiss();
                }
            }
		}
    }
}
