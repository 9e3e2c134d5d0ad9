/*
 * Kind of purchase: consumable, non-consumable or subscription.
 */
namespace Brametor.Common.Analytics.API
{
    public enum PurchaseType
    {
        Consumable,
        NonConsumable,
        Subscription
    }
}
