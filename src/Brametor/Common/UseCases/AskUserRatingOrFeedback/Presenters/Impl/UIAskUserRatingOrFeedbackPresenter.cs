/*
 * Implements the rating prompt's output port with three step containers. Every call goes through
 * ShowStep, which stores the step's two callbacks and activates only the matching container. The
 * two click handlers invoke whatever callbacks the current step stored, so one pair of button
 * handlers serves all three steps.
 */
using System;
using Brametor.Common.UI.Presenters.Base.Impl;
using Brametor.Common.UseCases.AskUserRatingOrFeedback.API;
using UnityEngine;

namespace Brametor.Common.UseCases.AskUserRatingOrFeedback.Presenters.Impl
{
    /// <summary>
    /// Shows one step of the rating prompt at a time, each a container with two buttons: the
    /// positive one (yes, rate, contact) and the negative one (no, skip).
    /// </summary>
    public class UIAskUserRatingOrFeedbackPresenter : UIPresenterBase, IAskUserRatingOrFeedbackUseCaseOutputPort
    {
        public GameObject InitialFeedbackContainer;
        public GameObject PositiveFeedbackContainer;
        public GameObject NegativeFeedbackContainer;

        /// <summary>
        /// Replaced on every step; after Dismiss both are null, so a click then does nothing.
        /// </summary>
        private Action positiveAction;
        private Action negativeAction;

        public void AskInitialFeedback(Action onPositive, Action onNegative)
        {
            ShowStep(InitialFeedbackContainer, onPositive, onNegative);
        }

        public void ShowPositiveFeedbackActions(Action onRateApp, Action onSkip)
        {
            ShowStep(PositiveFeedbackContainer, onRateApp, onSkip);
        }

        public void ShowNegativeFeedbackActions(Action onContact, Action onSkip)
        {
            ShowStep(NegativeFeedbackContainer, onContact, onSkip);
        }

        public void Dismiss()
        {
            ShowStep(null, null, null);
        }

        public void HandleBtPositiveClicked()
        {
            // InvokeSafely lets a click after Dismiss, when the stored action is null, pass
            // silently.
            positiveAction.InvokeSafely();
        }

        public void HandleBtNegativeClicked()
        {
            negativeAction.InvokeSafely();
        }

        private void ShowStep(GameObject container, Action positive, Action negative)
        {
            positiveAction = positive;
            negativeAction = negative;
            // A null container, as passed by Dismiss, equals none of the three fields, so all of
            // them are hidden.
            InitialFeedbackContainer.SetActive(container == InitialFeedbackContainer);
            PositiveFeedbackContainer.SetActive(container == PositiveFeedbackContainer);
            NegativeFeedbackContainer.SetActive(container == NegativeFeedbackContainer);
        }
    }
}
