/*
 * In-app purchase manager with an initialization state and event and an event for product
 * availability changes. Purchasing takes a product id and a source id, and its success callback
 * receives two strings. Restore returns a list of ids.
 */
using System;
using System.Collections.Generic;

namespace Brametor.Common.Purchasing.API
{
    public interface IIAPManager
    {
        event EventHandler Initialized;
        bool IsInitialized { get; }

        event EventHandler ProductAvailabilityChanged;
        
        void PurchaseProduct(string productId, string sourceId, Action<string, string> successAction, Action errorAction);
        void RestorePurchasedProducts(Action<IList<string>> successAction, Action errorAction);
    }
}
