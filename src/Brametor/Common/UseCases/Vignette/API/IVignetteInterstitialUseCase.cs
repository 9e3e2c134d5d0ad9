using Brametor.Common.UseCases.Base.API;

namespace Brametor.Common.UseCases.Vignette.API
{
    /// <summary>
    /// Shows the vignette, then an interstitial, after a completed entry.
    /// </summary>
    public interface IVignetteInterstitialUseCase : IUseCaseInputPort
    {
    }
}
