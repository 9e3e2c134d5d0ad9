/*
 * Abstract HUD with optional title and message labels. Init stores their texts, and Start copies
 * them to the labels.
 */
using Brametor.Common.UI.HUDs.API;
using UnityEngine;

namespace Brametor.Common.UI.HUDs.Impl
{
    public abstract class TitleMessageHUD : HUD
    {
        #region Data members

        public UILabel LbTitle;
        public UILabel LbMessage;

        /// <summary>
        /// Read only in Start, so changes after Start do not reach the labels.
        /// </summary>
        protected string Title { get; set; }

        protected string Message { get; set; }

        #endregion

        #region Initialization

        /// <summary>
        /// Subclass Init overloads chain through this one, which calls HUD.Init first.
        /// </summary>
        public void Init(HUDSetup hudSetup, string title, string message)
        {
            Init(hudSetup);
            Title = title;
            Message = message;
        }

        #endregion

        #region Template methods

        protected override void Start()
        {
            base.Start();

            // The labels are allowed to be null, in which case their "text" value is not set
            if (LbTitle != null)
            {
                LbTitle.text = Title;
            }
            if (LbMessage != null)
            {
                LbMessage.text = Message;
            }
        }

        #endregion
    }
}
