/*
 * Shows or hides the vignette and reports when its animation completes.
 */
using System;

namespace Brametor.Common.UseCases.Vignette.API
{
    public interface IVignetteInterstitialUseCaseOutputPort
    {
        event EventHandler VignetteAnimationCompleted;

        void ShowVignette();
        void HideVignette();
    }
}
