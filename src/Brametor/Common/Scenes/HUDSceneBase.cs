/*
 * Base for scenes that put modal HUDs under UIRoot: single-button and two-button dialogs, a
 * spinner, and an empty HUD used to block scene interaction. Every default prefab is read from the
 * UICommonHUDsContainer component on UICommonHUDsContainerPrefab, and a caller can pass its own
 * prefab to override it. ShowHUD picks the single- or two-button path by whether Bt2 is set. A
 * button handler dismisses the HUD, then runs the button's action through SceneBase.PerformAction
 * after ActionDelay seconds. Subclasses supply the button texts and the HUDHelper that builds the
 * HUDs. The spinner and empty HUD are each held in one field, so showing one again dismisses the
 * previous one.
 */
using UnityEngine;
using Brametor.Common.UI.Impl.Components;
using Brametor.Common.UI.HUDs.Impl;
using System;
using Brametor.Common.UI.HUDs.API;
using QuaneLio.Common.Context;

namespace Brametor.Common.Scenes
{
    /// <summary>
    /// Base class for scenes that show HUDs.
    /// </summary>
    public abstract class HUDSceneBase : QuaneLio.Common.Scenes.SceneBase
    {
        #region Members
        /// <summary>
        /// The one spinner this scene tracks, or null when none is shown; ShowSpinnerHUD replaces
        /// it and HideSpinnerHUD dismisses it.
        /// </summary>
        private SpinnerHUD spinnerHUD = null;
        /// <summary>
        /// The one empty HUD behind Disable/EnableSceneUIInteraction, or null while interaction is
        /// enabled.
        /// </summary>
        private EmptyHUD emptyHUD = null;
        /// <summary>
        /// Backing field for commonHUDsContainer, filled on first access.
        /// </summary>
        private UICommonHUDsContainer _commonHUDsContainer = null;

        [Header("HUD")]
        public UIRoot UIRoot;
        /// <summary>
        /// Its UICommonHUDsContainer component supplies every default HUD prefab used below, so
        /// Awake refuses to run without it.
        /// </summary>
        public GameObject UICommonHUDsContainerPrefab;
        #endregion

        #region Methods
        #region Unity
        /// <summary>
        /// Base Unity Awake method.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            // Failing here surfaces a missing inspector reference at scene start rather than as a
            // NullReferenceException at the first HUD.
            if (UIRoot == null)
            {
                throw new ArgumentNullException("UIRoot");
            }
            if (UICommonHUDsContainerPrefab == null)
            {
                throw new ArgumentNullException("UICommonHUDsContainerPrefab");
            }
        }

        protected override void OnDisable()
        {
            // While the application is quitting, the scene is disabled without telling the HUD
            // manager.
            if (!GameContext.IsApplicationQuitting)
            {
                HUDManager_New.HandleSceneChanged();
            }

            base.OnDisable();
        }
        #endregion

        #region UI
        /// <summary>
        /// Calls don't nest: only one empty HUD is tracked, so a single EnableSceneUIInteraction
        /// undoes any number of earlier Disable calls.
        /// </summary>
        protected void DisableSceneUIInteraction()
        {
            ShowEmptyHUD();
        }

        protected void EnableSceneUIInteraction()
        {
            ReleaseEmptyHUDIfNeeded();
        }
        #endregion

        #region HUD
        /// <summary>
        /// Shows a single or two button HUD, depending on the options.
        /// </summary>
        /// <param name="op">The HUD options.</param>
        /// <param name="prefab">Optional prefab to use instead of the default one.</param>
        protected void ShowHUD(HUDOptions op, GameObject prefab = null)
        {
            // Bt1 is required for both layouts; Bt2 only decides whether a second button exists.
            if (op.Bt1 == null)
            {
                throw new ArgumentNullException("HUDOptions.Bt1");
            }

            // Style is passed only on the two-button path; the single-button layout ignores it.
            if (op.Bt2 != null)
            {
                ShowTwoButtonHUD(op.Style, op.Title, op.Message, op.Bt1, op.Bt2, op.TappedOutsideAction, prefab);
            }
            else
            {
                ShowSingleButtonHUD(op.Title, op.Message, op.Bt1, op.TappedOutsideAction, prefab);
            }
        }

        /// <summary>
        /// Shows the HUD with the specified message.
        /// </summary>
        /// <param name="message">Message.</param>
        protected void ShowOkHUD(string message, Action okAction = null)
        {
            // No Bt2 and no Title are set, so this goes down the single-button path with a message
            // only.
            HUDOptions hudOptions = new HUDOptions()
            {
                Message = message,
                Bt1 = new ButtonSetup()
                {
                    Text = OkText,
                    Action = okAction
                }
            };

            ShowHUD(hudOptions);
        }

        /// <summary>
        /// Shows the HUD with the yes/no options.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="yesAction">The yes button action.</param>
        /// <param name="noAction">The no button action.</param>
        protected void ShowYesNoHUD(string message, Action yesAction = null, Action noAction = null)
        {
            // Yes is Bt1 and No is Bt2; Horizontal selects the horizontal two-button prefab.
            HUDOptions hudOptions = new HUDOptions()
            {
                Message = message,
                Bt1 = new ButtonSetup()
                {
                    Text = YesText,
                    Action = yesAction
                },
                Bt2 = new ButtonSetup()
                {
                    Text = NoText,
                    Action = noAction
                },
                Style = HUDOptions.HUDStyle.Horizontal
            };

            ShowHUD(hudOptions);
        }

        /// <summary>
        /// Shows the spinner HU.
        /// </summary>
        /// <returns>The spinner HU.</returns>
        protected SpinnerHUD ShowSpinnerHUD(string title = null, string message = null)
        {

            // Dismissing first keeps exactly one tracked spinner, so a second call replaces the
            // first rather than leaving it on screen.
            ReleaseSpinnerHUD();

            GameObject prefab = null;
            // The message decides the layout. Title "Loading" with message "Please wait" uses the
            // title-message prefab. Message only uses the message prefab. A null message uses the
            // plain spinner even when a title is given, though the title is still passed to the
            // helper.
            if (message != null)
            {
                if (title != null)
                {
                    prefab = SpinnerHUDTitleMessagePrefab;
                }
                else
                {
                    prefab = SpinnerHUDMessagePrefab;
                }
            }
            else
            {
                prefab = SpinnerHUDPrefab;
            }

            // The returned spinner is the tracked one, so HideSpinnerHUD or the next
            // ShowSpinnerHUD dismisses it.
            spinnerHUD = HUDHelper_New.ShowSpinner(UIRoot.gameObject, prefab, title, message);

            return spinnerHUD;
        }

        /// <summary>
        /// Hides the spinner HU.
        /// </summary>
        protected void HideSpinnerHUD()
        {
            ReleaseSpinnerHUD();
        }

        private void ReleaseSpinnerHUD()
        {
            // With no spinner shown this does nothing, so repeated hide calls are harmless.
            if (spinnerHUD != null)
            {
                spinnerHUD.Dismiss();
                spinnerHUD = null;
            }
        }

        private void ShowEmptyHUD()
        {
            ReleaseEmptyHUDIfNeeded();

            emptyHUD = HUDHelper_New.MakeEmptyHUD(UIRoot.gameObject, EmptyHUDPrefab);
            emptyHUD.Show();
        }

        private void ReleaseEmptyHUDIfNeeded()
        {
            if (emptyHUD != null)
            {
                emptyHUD.Dismiss();
                emptyHUD = null;
            }
        }

        private void ShowSingleButtonHUD(string title, string message, ButtonSetup bt, Action tappedOutsideAction, GameObject prefab = null)
        {
            GameObject usedPrefab = SingleButtonHUDMessagePrefab;
            // A caller-supplied prefab takes precedence over the default through the ?? operator.
            SingleButtonHUD hudRef = HUDHelper_New.ShowSingleButtonHUD(UIRoot.gameObject, prefab ?? usedPrefab, title, message, bt.Text);
            // ActionDelay is a plain float, so PerformAction always gets a non-null delay and the
            // action runs after a WaitForSeconds yield, even when the delay is 0, never during the
            // click itself.
            hudRef.ButtonClicked += (sender, e) =>
            {
                hudRef.Dismiss();
                PerformAction(() =>
                {
                    bt.Action.InvokeSafely();
                    // This clears the caller's ButtonSetup object, so a second click, or reusing
                    // the same ButtonSetup for another HUD, won't run the action again.
                    bt.Action = null;
                }, bt.ActionDelay);
            };
            // Without an action, TappedOutside is never subscribed, so a tap outside leaves the
            // HUD open.
            if (tappedOutsideAction != null)
            {
                hudRef.TappedOutside += (sender, e) => 
                { 
                    hudRef.Dismiss(); 
                    tappedOutsideAction.InvokeSafely();
                    // The captured variable is cleared so the outside-tap action runs at most
                    // once.
                    tappedOutsideAction = null;
                };
            }
        }

        private void ShowTwoButtonHUD(HUDOptions.HUDStyle style, string title, string message, ButtonSetup bt1, ButtonSetup bt2, Action tappedOutsideAction, GameObject prefab = null)
        {
            GameObject usedPrefab = null;
            switch (style)
            {
                case HUDOptions.HUDStyle.IncentivizedVerticalRed:
                    usedPrefab = TwoButtonHUDTitleMessageIncentivizedRedPrefab;
                    break;
                case HUDOptions.HUDStyle.IncentivizedVertical:
                    // Only IncentivizedVertical varies by title. A null or empty title picks the
                    // message-only prefab, and any other title picks the title-message one.
                    if (string.IsNullOrEmpty(title))
                    {
                        usedPrefab = TwoButtonHUDMessageIncentivizedPrefab;
                    }
                    else
                    {
                        usedPrefab = TwoButtonHUDTitleMessageIncentivizedPrefab;
                    }
                    break;

                case HUDOptions.HUDStyle.Horizontal:
                    usedPrefab = TwoButtonHUDMessageHorizontalPrefab;
                    break;

                // Vertical and any unlisted style value both fall back to the vertical prefab.
                default:
                    usedPrefab = TwoButtonHUDMessageVerticalPrefab;
                    break;
            }

            TwoButtonHUD hudRef = HUDHelper_New.ShowTwoButtonHUD(UIRoot.gameObject, prefab ?? usedPrefab, title, message, bt1.Text, bt2.Text);
            hudRef.Bt1Clicked += (sender, e) =>
            {
                hudRef.Dismiss();
                PerformAction(() =>
                {
                    bt1.Action.InvokeSafely();
                    bt1.Action = null;
                }, bt1.ActionDelay);
            };
            hudRef.Bt2Clicked += (sender, e) =>
            {
                hudRef.Dismiss();
                PerformAction(() =>
                {
                    bt2.Action.InvokeSafely();
                    bt2.Action = null;
                }, bt2.ActionDelay);
            };
            if (tappedOutsideAction != null)
            {
                hudRef.TappedOutside += (sender, e) => 
                { 
                    hudRef.Dismiss(); 
                    tappedOutsideAction.InvokeSafely();
                    tappedOutsideAction = null;
                };
            }
        }
        #endregion

        #region UICommonHUDsContainer
        #region HUD Helpers
        UICommonHUDsContainer commonHUDsContainer
        {
            get
            {
                if (_commonHUDsContainer == null)
                {
                    // The component is read from the prefab reference itself without instantiating
                    // it, then cached.
                    _commonHUDsContainer = UICommonHUDsContainerPrefab.GetComponent<UICommonHUDsContainer>();
                }
                return _commonHUDsContainer;
            }
        }

        /// <summary>
        /// Each of these properties forwards one prefab field of the container and is read at the
        /// moment a HUD is shown.
        /// </summary>
        GameObject SingleButtonHUDMessagePrefab { get { return commonHUDsContainer.SingleButtonHUDMessagePrefab; } }

        GameObject TwoButtonHUDMessageHorizontalPrefab { get { return commonHUDsContainer.TwoButtonHUDMessageHorizontalPrefab; } }

        GameObject TwoButtonHUDMessageVerticalPrefab { get { return commonHUDsContainer.TwoButtonHUDMessageVerticalPrefab; } }

        GameObject TwoButtonHUDMessageIncentivizedPrefab { get { return commonHUDsContainer.TwoButtonHUDMessageIncentivizedPrefab; } }

        GameObject TwoButtonHUDTitleMessageIncentivizedPrefab { get { return commonHUDsContainer.TwoButtonHUDTitleMessageIncentivizedPrefab; } }

        GameObject TwoButtonHUDTitleMessageIncentivizedRedPrefab { get { return commonHUDsContainer.TwoButtonHUDTitleMessageIncentivizedRedPrefab; } }

        GameObject SpinnerHUDPrefab { get { return commonHUDsContainer.SpinnerHUDPrefab; } }

        GameObject SpinnerHUDMessagePrefab { get { return commonHUDsContainer.SpinnerHUDMessagePrefab; } }

        GameObject SpinnerHUDTitleMessagePrefab { get { return commonHUDsContainer.SpinnerHUDTitleMessagePrefab; } }

        GameObject EmptyHUDPrefab { get { return commonHUDsContainer.EmptyHUDPrefab; } }
        #endregion
        #endregion

        #region Abstract
        /// <summary>
        /// Subclasses supply the button texts and the helper used to build every HUD.
        /// </summary>
        protected abstract string OkText { get; }
        protected abstract string YesText { get; }
        protected abstract string NoText { get; }
        protected abstract Brametor.Common.UI.HUDs.Impl.HUDHelper HUDHelper_New { get; }
        #endregion
        #endregion
    }

    /// <summary>
    /// Action is cleared after it runs once; ActionDelay is in seconds because it reaches
    /// WaitForSeconds.
    /// </summary>
    public class ButtonSetup
    {
        public string Text;
        public Action Action;
        public float ActionDelay;
    }

    /// <summary>
    /// Style matters only when Bt2 is set; TappedOutsideAction, if non-null, also dismisses the HUD
    /// when the user taps outside it.
    /// </summary>
    public class HUDOptions
    {
        public enum HUDStyle
        {
            Horizontal,
            Vertical,
            IncentivizedVertical,
            IncentivizedVerticalRed
        }

        public string Title;
        public string Message;
        public ButtonSetup Bt1;
        public ButtonSetup Bt2;
        public HUDStyle Style;

        public Action TappedOutsideAction;
    }
}
