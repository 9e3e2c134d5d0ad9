/*
 * Lets banner ads show only while no HUD is on screen. It tracks the HUD manager's shown and
 * dismissed events and passes the result to the approver base through SetCanShowAds.
 */
namespace Brametor.Common.Ads.Impl.Base.Managers.VisibilityApprovers
{
    using Brametor.Common.UI.HUDs.API;
    using System;

    public class HUDBannerAdVisibilityApprover : AdVisibilityApproverBase
    {
        private readonly IHUDManager hudManager;

        public HUDBannerAdVisibilityApprover(IHUDManager hudManager)
            : base(true)
        {
            this.hudManager = hudManager;

            RegisterForHUDManagerEvents();
        }

        private void RegisterForHUDManagerEvents()
        {
            hudManager.HUDShown += HandleHUDShown;
            hudManager.HUDDismissed += HandleHUDDismissed;
        }

        /// <summary>
        /// Starts false, so this class reports no HUD until the first event arrives. Each event
        /// then overwrites it.
        /// </summary>
        private bool _hudVisible;

        private void HandleHUDShown(object sender, EventArgs e)
        {
            _hudVisible = true;
            Update();
        }

        private void HandleHUDDismissed(object sender, EventArgs e)
        {
            _hudVisible = false;
            Update();
        }

        /// <summary>
        /// Ads are allowed exactly when _hudVisible is false; the latest event alone decides.
        /// </summary>
        private void Update()
        {
            SetCanShowAds(!_hudVisible, false);
        }
    }
}
