/*
 * Callbacks for an initial positive or negative answer and for the follow-up choices on each path,
 * plus Dismiss.
 */
using System;

namespace Brametor.Common.UseCases.AskUserRatingOrFeedback.API
{
    public interface IAskUserRatingOrFeedbackUseCaseOutputPort
    {
        void AskInitialFeedback(Action onPositive, Action onNegative);
        void ShowPositiveFeedbackActions(Action onRateApp, Action onSkip);
        void ShowNegativeFeedbackActions(Action onContact, Action onSkip);
        void Dismiss();
    }
}
