/*
 * View side of cross promotion: show a given ad, hide it, and report clicks.
 */
using System;

using Brametor.Common.CrossPromotion.API;

namespace Brametor.Common.UseCases.CrossPromotion.API
{
    public interface ICrossPromotionAdUseCaseOutputPort
    {
        event EventHandler AdClicked;

        void ShowAd(ICrossPromotionAd crossPromotionAd);
        void HideAd();
    }
}
