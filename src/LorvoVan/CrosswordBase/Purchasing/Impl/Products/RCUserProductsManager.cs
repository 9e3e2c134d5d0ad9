/*
 * Tracks which store products the user owns and reacts to purchases and restores made through the
 * IAP manager. Their success callbacks store each product id, set an analytics user tag and re-run
 * activation, then raise the purchased or restored event followed by UserProductsChanged.
 * Activation turns on ad removal when the stored ids contain the remove-ads id, and tells the pack
 * use case to refresh when products changed. The constructor activates already stored products
 * without that refresh and subscribes to the IAP manager, whose Initialized event triggers a
 * silent restore.
 */
using System;
using System.Collections.Generic;
using Brametor.Common.Analytics.API;
using Brametor.Common.Purchasing.API;
using Brametor.Common.Purchasing.API.RemoveAds;
using LorvoVan.CrosswordBase.Purchasing.API;
using LorvoVan.CrosswordBase.Purchasing.API.Products;
using LorvoVan.CrosswordBase.Controller.UseCases.API;


namespace LorvoVan.CrosswordBase.Purchasing.Impl.Products
{
    public class RCUserProductsManager : IUserProductsManager, IUserProductsListener
    {
        #region Fields

        private readonly IBrametorCrosswordIAPManager iapManager;

        private readonly IUserProductStorage userProductStorage;

        private readonly IUpdateUserPacksUseCase updateUserPacksUseCase;

        private readonly IRemoveAdsProductActivator removeAdsProductActivator;

        /// <summary>
        /// This id decides both ad-removal activation and the AdFree analytics tag.
        /// </summary>
        private readonly string removeAdsProductId;

        private readonly IAnalytics analytics;
        #endregion

        #region Events

        public event EventHandler ProductAvailabilityChanged;
        public event EventHandler UserProductsChanged;
        public event EventHandler UserProductsRestored;
        public event EventHandler UserProductPurchased;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="T:LorvoVan.CrosswordBase.Purchasing.Impl.Products.RCUserProductsManager"/> class.
        /// </summary>
        /// <param name="iapManager">Iap manager.</param>
        /// <param name="userProductStorage">User product storage.</param>
        /// <param name="removeAdsProductActivator"></param>
        public RCUserProductsManager(IBrametorCrosswordIAPManager iapManager, IUserProductStorage userProductStorage,
                                     IUpdateUserPacksUseCase updateUserPacksUseCase,
                                     IRemoveAdsProductActivator removeAdsProductActivator, string removeAdsProductId,
                                     IAnalytics analytics)
            
        {
            this.iapManager = iapManager;
            this.userProductStorage = userProductStorage;
            this.updateUserPacksUseCase = updateUserPacksUseCase;
            this.removeAdsProductActivator = removeAdsProductActivator;
            this.removeAdsProductId = removeAdsProductId;
            this.analytics = analytics;

            RegisterForIAPManagerEvents();
            // Subscribes before activating stored products. Activation passes false here, so the
            // pack use case is not told about a change at construction.
            ActivateUserProducts(false);
        }
        #endregion

        #region Event senders

        protected virtual void OnProductAvailabilityChanged(EventArgs e)
        {
            if (ProductAvailabilityChanged != null)
            {
                ProductAvailabilityChanged(this, e);
            }
        }

        protected virtual void OnUserProductsChanged(EventArgs e)
        {
            if (UserProductsChanged != null)
            {
                UserProductsChanged(this, e);
            }
        }

        protected virtual void OnUserProductsRestored(EventArgs e)
        {
            if (UserProductsRestored != null)
            {
                UserProductsRestored(this, e);
            }
        }

        protected virtual void OnUserProductPurchased(EventArgs e)
        {
            if (UserProductPurchased != null)
            {
                UserProductPurchased(this, e);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// True when the stored ids contain the remove-ads id, whether it came from a purchase or a
        /// restore.
        /// </summary>
        public bool UserPurchasedRemoveAdsProduct
        {
            get
            {
                return this.userProductStorage.Contains (removeAdsProductId);
            }
        }

        public bool UserPurchasedAtLeastOnePackProduct
        { 
            get 
            {
                return this.userProductStorage.ProductsIds.Count >= 2;
            }
        }
        #endregion

        #region IUserProductsManager implementation

        public void PurchaseProduct(IProduct product, string sourceId, Action successAction,
                                    Action errorAction)
        {
            // The caller's success action runs before the product is stored and the events fire,
            // so it still sees the state from before the purchase.
            Action<string, string> successPurchaseAction = delegate (string successProductId, string successSourceId)
            {
                successAction.InvokeSafely();
                HandleProductPurchased(successProductId);
            };

            // Only the product's id goes to the IAP manager; the error action is passed through
            // unchanged.
            this.iapManager.PurchaseProduct(product.ProductId, sourceId, successPurchaseAction, errorAction);
        }

        public void RestorePurchasedProducts(Action successAction, Action errorAction)
        {
            Action<IList<string>> localRestoreSuccessAction = delegate (IList<string> restoredProducts)
            {
                // Here the order is reversed: products are stored and events raised before the
                // caller's success action runs.
                HandleProductsRestored(restoredProducts);
                successAction.InvokeSafely();
            };

            this.iapManager.RestorePurchasedProducts(localRestoreSuccessAction, errorAction);
        }

        public IProduct RemoveAdsProduct
        {
            get 
            {
                return this.iapManager.RemoveAdsProduct;
            }
        }

        public IList<IProduct> PackProducts
        {
            get 
            { 
                return this.iapManager.PackProducts;
            }
        }

        public string RemoveAdsProductId
        {
            get
            {
                return removeAdsProductId;
            }
        }

        #endregion

        #region Event handling

        private void RegisterForIAPManagerEvents()
        {
            this.iapManager.Initialized += HandleIAPManagerInitialized;
            this.iapManager.ProductAvailabilityChanged += HandleProductAvailabilityChanged;
        }

        private void HandleIAPManagerInitialized(object sender, EventArgs e)
        {
            Action<IList<string>> restoreAction = delegate (IList<string> productIds)
            {
                // Restored ids are handled only when their count differs from the stored count.
                // For example, 1 stored and 2 restored triggers HandleProductsRestored, while 2
                // and 2 does nothing even if the ids differ.
                if (productIds.Count != this.userProductStorage.ProductsIds.Count)
                {
                    HandleProductsRestored(productIds);
                }
            };

            // The error action is null, so a failed restore at startup reports nothing here.
            this.iapManager.RestorePurchasedProducts(restoreAction, null);
        }

        private void HandleProductAvailabilityChanged(object sender, EventArgs e)
        {
            // Re-raises the IAP manager's availability change with this object as the sender.
            OnProductAvailabilityChanged(EventArgs.Empty);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// changed is false only for the constructor call; purchases and restores pass true.
        /// </summary>
        private void ActivateUserProducts(bool changed)
        {
            if (UserPurchasedRemoveAdsProduct)
            {
                this.removeAdsProductActivator.Activate ();
            }

            if (changed)
            {
                this.updateUserPacksUseCase.HandleUserProductsChanged ();
            }
        }

        private void HandleProductPurchased(string productId)
        {
            // Storage is written before activation, so UserPurchasedRemoveAdsProduct already sees
            // the new id. UserProductPurchased is raised before UserProductsChanged.
            this.userProductStorage.AddProduct(productId);
            UpdateUserTags(productId);
            ActivateUserProducts(true);
            OnUserProductPurchased(EventArgs.Empty);
            OnUserProductsChanged(EventArgs.Empty);
        }

        private void HandleProductsRestored(IList<string> productIds)
        {
            // Every restored id is added, including ones already stored. An empty list still
            // re-runs activation and raises both events.
            foreach(var productId in productIds)
            {
                this.userProductStorage.AddProduct(productId);
                UpdateUserTags(productId);
            }

            ActivateUserProducts(true);
            OnUserProductsRestored(EventArgs.Empty);
            OnUserProductsChanged(EventArgs.Empty);
        }

        private void UpdateUserTags(string productId)
        {
            // Any id other than the remove-ads one counts as a pack for tagging.
            if (string.Equals(productId, this.removeAdsProductId))
            {
                this.analytics.SetUserTag("AdFree", "true");
            }
            else
            {
                this.analytics.SetUserTag("PackConsumer", "true");
            }
        }
        #endregion
    }
}
