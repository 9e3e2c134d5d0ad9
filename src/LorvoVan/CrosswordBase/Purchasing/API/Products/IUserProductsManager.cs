/*
 * Declares purchasing on top of the product events. Purchase and restore report through success
 * and error callbacks, and purchase also takes a source id string. Flags show whether remove-ads
 * or any pack product was bought.
 */
using System.Collections.Generic;
using Brametor.Common.Purchasing.API;

namespace LorvoVan.CrosswordBase.Purchasing.API.Products
{
    public interface IUserProductsManager: IUserProductsListener
    {
        bool UserPurchasedRemoveAdsProduct { get; }
        bool UserPurchasedAtLeastOnePackProduct { get; }

        void PurchaseProduct (IProduct product, string sourceId, System.Action successAction, System.Action errorAction);
        void RestorePurchasedProducts (System.Action successAction, System.Action errorAction);
        IProduct RemoveAdsProduct { get; }
        IList<IProduct> PackProducts { get; }

        string RemoveAdsProductId { get;  }
    }
}
