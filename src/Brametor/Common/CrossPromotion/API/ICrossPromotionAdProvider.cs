/*
 * Supplies one cross-promotion ad, or a default, through GetCrossPromotionAdOrDefault.
 */
namespace Brametor.Common.CrossPromotion.API
{
    public interface ICrossPromotionAdProvider
    {
        ICrossPromotionAd GetCrossPromotionAdOrDefault();
    }
}
