/*
 * Briefly shows the clue and pattern from ILookUpParams, then raises WillDismiss and dismisses
 * itself after visibleDuration. It ignores the back and menu buttons.
 */
using System;
using Brametor.Common.UI.HUDs.API;
using Brametor.Common.UI.HUDs.Impl;
using LorvoVan.CrosswordBase.Model.LookUp.API;

namespace LorvoVan.CrosswordBase.UI.HUDs
{
    public class LookUpAdPrefaceHUD: HUD
    {
        public event EventHandler WillDismiss;

        public UILabel LbClue;
        public UILabel LbPattern;

        /// <summary>
        /// Delay passed to PerformAction before the panel closes itself.
        /// </summary>
        const float visibleDuration = 2.5f;

        protected ILookUpParams LookUpParams { get; private set; }

		public void Init(HUDSetup hudSetup, ILookUpParams lookUpParams)
        {
            // Parameters are stored before base Init. Start reads them and throws if they are
            // null.
            LookUpParams = lookUpParams;
            Init(hudSetup);
        }

        protected virtual void OnWillDismiss(EventArgs e)
        {
            var handler = WillDismiss;
            if (handler != null)
                handler(this, e);
        }

        protected override void Start()
        {
            base.Start();
            LbClue.text = LookUpParams.Clue;
            LbPattern.text = LookUpParams.Pattern;

            Action action = () =>
            {
                // WillDismiss is raised before Dismiss, so listeners act while the panel is still
                // open.
                OnWillDismiss(System.EventArgs.Empty);
                Dismiss();
            };

            PerformAction(action, visibleDuration);
        }

        public override void OnBackButtonPressed()
        {
            // No back button on this panel
        }

        public override void OnMenuButtonPressed()
        {
            // No menu button on this panel
        }
    }
}
