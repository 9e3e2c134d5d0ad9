/*
 * Wraps Unity IAP: once app settings arrive with product ids, it initializes purchasing with those
 * ids, and Unity IAP answers through the IStoreListener methods. On success it stores the
 * controller, hands subclasses the products through HandleProductsRetrieved, then raises
 * Initialized and ProductAvailabilityChanged. Only one purchase can be pending at a time:
 * PurchaseProduct stores the caller's callbacks and source id, and ProcessPurchase or
 * OnPurchaseFailed calls one of them and clears that state. RestorePurchasedProducts answers at
 * once from the receipts the controller already holds.
 */
using System;
using System.Collections.Generic;
using Brametor.Common.Analytics.API;
using Brametor.Common.Purchasing.API;
using Brametor.Common.Settings.API;
using Brametor.Common.Settings.Impl;
using UnityEngine.Purchasing;
using Purchase = Brametor.Common.Analytics.API.Purchase;
using PurchaseType = Brametor.Common.Analytics.API.PurchaseType;

namespace Brametor.Common.Purchasing.Impl
{
    public abstract class IAPManagerBase : IIAPManager, IStoreListener
    {
        private bool _isInitialized;
        private IStoreController controller;
        private IExtensionProvider extensions;

        /// <summary>
        /// Source id of the pending purchase; it is non-null only between PurchaseProduct and its
        /// result, and it is copied into the analytics record.
        /// </summary>
        private string currentSourceId;
        /// <summary>
        /// Callbacks of the pending purchase; null when no purchase is pending, and part of the
        /// busy check in CanPerformAction.
        /// </summary>
        private PurchaseProductCallback purchaseProductCallback;

        private RestoreProductsCallback restoreProductsCallback;

        private readonly IAnalytics analytics;
        private readonly IAppSettingsListener appSettings;

        /// <summary>
        /// Receives the store's products after a successful initialization, mapped to Product with
        /// localized title, description and price text.
        /// </summary>
        protected abstract void HandleProductsRetrieved(IList<IProduct> products);

        protected IAPManagerBase(IAnalytics analytics, IAppSettingsListener appSettings)
        {
            this.analytics = analytics;
            this.appSettings = appSettings;
            // Subscribing in the constructor means initialization starts on the first settings
            // update that lists any products.
            RegisterForAppSettingsEvents();
        }

        #region Event 
        public event EventHandler Initialized;

        protected virtual void OnInitialized(EventArgs e)
        {
            var handler = Initialized;
            if (handler != null)
                handler(this, e);
        }
        #endregion

        public bool IsInitialized
        {
            get { return _isInitialized; }
            set
            {
                // Initialized fires only on the change from false to true; setting true again, or
                // setting false, raises nothing.
                if (value != _isInitialized)
                {
                    _isInitialized = value;
                    if (_isInitialized) 
                        OnInitialized(EventArgs.Empty);
                }
            }
        }

        public void PurchaseProduct(string productId, string sourceId, Action<string, string> successAction, Action errorAction)
        {
            // Fails at once through errorAction if the manager isn't initialized or another
            // purchase is still pending; the earlier purchase's callbacks stay in place.
            if (!CanPerformAction())
            {
                errorAction.InvokeSafely();
                return;
            }

            currentSourceId = sourceId;

            purchaseProductCallback = new PurchaseProductCallback
            {
                SuccessAction = successAction, 
                ErrorAction = errorAction
            };
            // The result arrives later through ProcessPurchase or OnPurchaseFailed, not from this
            // call.
            controller.InitiatePurchase(productId);
        }

        public void RestorePurchasedProducts(Action<IList<string>> successAction, Action errorAction)
        {
            if (!CanPerformAction())
            {
                errorAction.InvokeSafely();
                return;
            }

            var productsIdList = new List<string>();
            // Lists only products that hold a receipt, by store-specific id; if none do, an empty
            // list is still passed to successAction.
            foreach (var p in controller.products.all)
                if (p.hasReceipt)
                    productsIdList.Add(p.definition.storeSpecificId);

            successAction.InvokeSafely(productsIdList);
        }

        #region Event 
        public event EventHandler ProductAvailabilityChanged;

        protected virtual void OnProductAvailabilityChanged(EventArgs e)
        {
            var handler = ProductAvailabilityChanged;
            if (handler != null)
                handler(this, e);
        }
        #endregion

        /// <summary>
        /// The controller must be stored before LoadProducts reads it, and IsInitialized is set
        /// afterwards, so Initialized handlers run after the subclass already has the products.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            this.controller = controller;
            this.extensions = extensions;
            LoadProducts();
            IsInitialized = true;
            OnProductAvailabilityChanged(EventArgs.Empty);
        }

        /// <summary>
        /// IsInitialized stays false, so the next settings update that lists product ids tries
        /// initialization again.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // NOTE: Do nothing.
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            var productId = e.purchasedProduct.definition.storeSpecificId;
            // With no pending purchase, nothing is logged or called, yet the purchase is still
            // reported as Complete below.
            if (purchaseProductCallback != null)
            {
                // Logging comes before the fields are cleared because MakePurchase reads
                // currentSourceId.
                analytics.LogPurchase(MakePurchase(e));
                purchaseProductCallback.SuccessAction.InvokeSafely(productId, currentSourceId);
                // Clearing both fields lets CanPerformAction return true again for the next
                // purchase.
                currentSourceId = null;
                purchaseProductCallback = null;
            }
            if (restoreProductsCallback != null)
                restoreProductsCallback.RestoredProducts.Add(productId);

            return PurchaseProcessingResult.Complete;
        }

        private Purchase MakePurchase(PurchaseEventArgs e)
        {
            return new Purchase
            {
                TransactionId = e.purchasedProduct.transactionID,
                ProductId = e.purchasedProduct.definition.storeSpecificId,
                Type = GetPurchaseType(e.purchasedProduct.definition.type),
                Title = e.purchasedProduct.metadata.localizedTitle,
                SourceId = currentSourceId,
                Price = e.purchasedProduct.metadata.localizedPrice,
                Currency = e.purchasedProduct.metadata.isoCurrencyCode
            };
        }

		/// <summary>
		/// Any product type other than Consumable or NonConsumable maps to Subscription.
		/// </summary>
		private static PurchaseType GetPurchaseType(ProductType type)
		{
			switch (type)
			{
				case ProductType.Consumable:
					return PurchaseType.Consumable;
				case ProductType.NonConsumable:
					return PurchaseType.NonConsumable;
				default:
					return PurchaseType.Subscription;
			}
        }

        /// <summary>
        /// The failure reason isn't passed on: the caller only gets errorAction, and the pending
        /// state is cleared so another purchase can start.
        /// </summary>
        public void OnPurchaseFailed(UnityEngine.Purchasing.Product i, PurchaseFailureReason p)
        {
            if (purchaseProductCallback != null)
            {
                purchaseProductCallback.ErrorAction.InvokeSafely();
                currentSourceId = null;
                purchaseProductCallback = null;
            }
        }

        private void RegisterForAppSettingsEvents()
        {
            appSettings.SettingsUpdated += HandleAppSettingsUpdated;
        }

        private void HandleAppSettingsUpdated(object sender, EventArgs e)
        {
            var supportedProductIds = appSettings.GetProductsIds();
            // Initializes only when product ids are known and the manager isn't yet initialized;
            // updates with no ids, or updates after success, are ignored.
            if (!IsInitialized && supportedProductIds.Count > 0)
            {
                Initialize(supportedProductIds);
            }
        }

        private void Initialize(IList<string> supportedProductIds)
        {
            StandardPurchasingModule module = null;
            // Purchasing is set up for the Google Play store.
            module = StandardPurchasingModule.Instance(AndroidStore.GooglePlay);
            if (module != null)
            {
                var builder = ConfigurationBuilder.Instance(module);
                // Every id is registered as NonConsumable, whatever kind of product it actually
                // is.
                foreach (var id in supportedProductIds)
                    builder.AddProduct(id, ProductType.NonConsumable);

                // This call is asynchronous; the outcome comes back through OnInitialized or
                // OnInitializeFailed.
                UnityPurchasing.Initialize(this, builder);
            }
        }

        private void LoadProducts()
        {
            var products = new List<IProduct>();
            foreach (var p in controller.products.all)
            {
                // The full name avoids a clash with UnityEngine.Purchasing.Product, which is also
                // in scope.
                products.Add(new Common.Purchasing.Impl.Product
                {
                    Title = p.metadata.localizedTitle,
                    Description = p.metadata.localizedDescription,
                    Price = p.metadata.localizedPriceString,
                    ProductId = p.definition.storeSpecificId,
                });
            }

            HandleProductsRetrieved(products);
        }

        private bool CanPerformAction()
        {
            // Busy check shared by both public actions: true only when initialized and no purchase
            // or restore state is held.
            return IsInitialized && currentSourceId == null && purchaseProductCallback == null && restoreProductsCallback == null;
        }

        public class PurchaseProductCallback
        {
            public Action<string, string> SuccessAction;
            public Action ErrorAction;
        }

        public class RestoreProductsCallback
        {
            public Action<IList<string>> SuccessAction;
            public Action ErrorAction;
            public IList<string> RestoredProducts = new List<string>();
        }
    }
}
