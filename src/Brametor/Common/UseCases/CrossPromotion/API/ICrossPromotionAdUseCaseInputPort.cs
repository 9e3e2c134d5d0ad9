/*
 * Cross-promotion use case that adds Start and Stop to event registration.
 */
using Brametor.Common.UseCases.Base.API;

namespace Brametor.Common.UseCases.CrossPromotion.API
{
    public interface ICrossPromotionAdUseCaseInputPort : IUseCaseInputPort
    {
        void Start();
        void Stop();
    }
}
