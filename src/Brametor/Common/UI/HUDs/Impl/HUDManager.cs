/*
 * Shows HUDs one at a time. Show appends to a FIFO queue and runs ShowEnqueuedHUDDelayed through a
 * Task object; after its wait, that method dequeues the next HUD only if none is current. When the
 * current HUD raises Dismissed, the manager unsubscribes, clears currentHUD and runs the same
 * check after 0.2 s. Back and menu presses go to the current HUD, and the returned bool tells the
 * caller whether a HUD took them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brametor.Common.UI.HUDs.API;
using UnityEngine;

namespace Brametor.Common.UI.HUDs.Impl
{
    public class HUDManager : IHUDManager
    {
        #region Events

        public event EventHandler HUDShown;
        public event EventHandler HUDDismissed;

        protected virtual void OnHUDShown(EventArgs e)
        {
            var handler = HUDShown;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnHUDDismissed(EventArgs e)
        {
            var handler = HUDDismissed;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region Data members

        /// <summary>
        /// Pending HUDs in request order. A HUD leaves the queue when it becomes current.
        /// </summary>
        private readonly Queue<IHUD> hudQueue;
        /// <summary>
        /// The only HUD subscribed to. Null means the next queued HUD may be shown.
        /// </summary>
        private IHUD currentHUD;

        #endregion

        #region Constructors

        public HUDManager()
        {
            hudQueue = new Queue<IHUD>();
        }

        #endregion

        #region IHUDManager implementation

        /// <summary>
        /// Returns true whenever a HUD is current, even if that HUD ignores the press, so the
        /// caller skips its own handling.
        /// </summary>
        public bool HandleBackButtonPressed()
        {
            if (currentHUD != null)
            {
                currentHUD.OnBackButtonPressed();
                return true;
            }

            return false;
        }

        public bool HandleMenuButtonPressed()
        {
            if (currentHUD != null)
            {
                currentHUD.OnMenuButtonPressed();
                return true;
            }

            return false;
        }

        public void Show(IHUD hud)
        {
            Enqueue(hud);
            //We need to manage the transaction between 2 HUD's
            ShowEnqueuedHUD(0f);
        }

        /// <summary>
        /// Drops pending HUDs and runs the normal dismissal bookkeeping for the current one without
        /// calling its Dismiss. The follow-up check then finds an empty queue unless Show is called
        /// during its 0.2 s wait.
        /// </summary>
        public void HandleSceneChanged()
        {
            if (hudQueue.Count > 0)
            {
                hudQueue.Clear();
            }

            if (currentHUD != null)
            {
                HandleHUDDismissed(currentHUD, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns the HUD that was current. It stays current until it raises Dismissed, because
        /// Dismiss only starts the animation or is deferred.
        /// </summary>
        public IHUD DismissCurrentHUD()
        {
            if(currentHUD != null)
            {
                currentHUD.Dismiss();
            }
            return currentHUD;
        }

        #endregion

        #region Rergister for events

        private void RegisterForHUDEvents(IHUD hud)
        {
            hud.Shown += HandleHUDShown;
            hud.Dismissed += HandleHUDDismissed;
        }

        private void UnregisterForHUDEvents(IHUD hud)
        {
            hud.Shown -= HandleHUDShown;
            hud.Dismissed -= HandleHUDDismissed;
        }

        #endregion

        #region Event handlers

        private void HandleHUDShown(object sender, EventArgs e)
        {
            OnHUDShown(EventArgs.Empty);
        }

        private void HandleHUDDismissed(object sender, EventArgs e)
        {
            var hud = (IHUD)sender;
            UnregisterForHUDEvents(hud);
            // Cleared before ShowEnqueuedHUD, so the delayed check can pick the next HUD.
            currentHUD = null;
            OnHUDDismissed(EventArgs.Empty);

            //We need to manage the transaction between 2 HUD's
            var delay = 0.2f;
            ShowEnqueuedHUD(delay);
        }

        #endregion

        #region Auxiliary methods

        private void Enqueue(IHUD hud)
        {
            hudQueue.Enqueue(hud);
        }

        private void ShowEnqueuedHUD(float delay = 0f)
        {
            new Task(ShowEnqueuedHUDDelayed(delay), true);
        }

        private IEnumerator ShowEnqueuedHUDDelayed(float delay)
        {
            yield return new WaitForSeconds(delay);
            // Both conditions are checked after the wait. Example: Show(A) and Show(B) in one
            // frame start two checks. The first dequeues A; the second finds A current and does
            // nothing, so B waits for A's Dismissed.
            if(currentHUD == null && hudQueue.Count > 0)
            {
                var hud = hudQueue.Dequeue();
                ShowHUD(hud);
            }
        }

        /// <summary>
        /// currentHUD is set and events are subscribed before hud.Show, so a Shown raised during
        /// Show is not missed.
        /// </summary>
        private void ShowHUD(IHUD hud)
        {
                currentHUD = hud;
                RegisterForHUDEvents(hud);
                hud.Show();
        }

        #endregion
    }
}
