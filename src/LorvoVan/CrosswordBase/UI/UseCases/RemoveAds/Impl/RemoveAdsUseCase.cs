/*
 * Shows the remove-ads button only while the remove-ads product exists, has not been bought, and
 * at least one game has been started. That rule is checked again on Start, on both product manager
 * events and after a successful purchase. The output port hears about a change only when the
 * result differs from the last one sent, and those calls go through MainThreadHelper. A click
 * either buys at once or shows a confirmation whose accept callback starts the purchase.
 */
using System;
using Brametor.Common.UseCases.Base.API;
using LorvoVan.CrosswordBase.Model.API;
using LorvoVan.CrosswordBase.Statistics.API;
using Brametor.Common.Utils;
using LorvoVan.CrosswordBase.UI.UseCases.RemoveAds.API;
using LorvoVan.CrosswordBase.Purchasing.API.Products;

namespace LorvoVan.CrosswordBase.UI.UseCases.RemoveAds.Impl 
{
	public class RemoveAdsUseCase : IRemoveAdsUseCase {
		private readonly IUserProductsManager userProductsManager;
		private readonly ICrosswordGameStatistics statistics;
		private readonly IRemoveAdsUseCaseOutputPort outputPort;
		private readonly string purchaseSourceId;

		public RemoveAdsUseCase(IUserProductsManager userProductsManager, ICrosswordGameStatistics statistics, IRemoveAdsUseCaseOutputPort outputPort, string purchaseSourceId) {
			this.userProductsManager = userProductsManager;
			this.statistics = statistics;
			this.outputPort = outputPort;
			this.purchaseSourceId = purchaseSourceId;
		}

		public void RegisterForEvents() {
			userProductsManager.ProductAvailabilityChanged += HandleProductAvailabilityChanged;
			userProductsManager.UserProductsChanged += HandleUserProductsChanged;
		}

		public void UnregisterForEvents() {
			userProductsManager.ProductAvailabilityChanged -= HandleProductAvailabilityChanged;
			userProductsManager.UserProductsChanged -= HandleUserProductsChanged;
		}

		public void Start() {
			UpdateRemoveAdsButtonVisibility();
		}

		public void NotifyRemoveAdsButtonClicked(bool skipConfirmation = false) {
		    if (skipConfirmation) {
		        PurchaseRemoveAds();
		    }
		    else {
			    // The confirmation gets the product to display and PurchaseRemoveAds as the action
			    // to run if the player accepts.
			    outputPort.ShowRemoveAdsConfirmationHUD(userProductsManager.RemoveAdsProduct, PurchaseRemoveAds);
		    }
		}

		private void HandleProductAvailabilityChanged(object sender, EventArgs e) {
			UpdateRemoveAdsButtonVisibility();
		}

		private void HandleUserProductsChanged(object sender, EventArgs e) {
			UpdateRemoveAdsButtonVisibility();
		}

		private void UpdateRemoveAdsButtonVisibility() {
			var removeAdsProduct = userProductsManager.RemoveAdsProduct;
			// For example, an unbought product that is present, with 0 games started, stays
			// hidden; after the first started game and a new evaluation it shows.
			bool visible = !userProductsManager.UserPurchasedRemoveAdsProduct && removeAdsProduct != null && statistics.StartedGames >= 1;
			SetRemoveAdsButtonVisible(visible);
		}

		/// <summary>
		/// Starts as false, so a first result of hidden makes no call to the output port; only a
		/// change to visible does.
		/// </summary>
		private bool _removeAdsButtonVisible;
		private void SetRemoveAdsButtonVisible(bool visible) {
			if (visible == _removeAdsButtonVisible) {
				return;
			}

			_removeAdsButtonVisible = visible;
			if (_removeAdsButtonVisible) {
				MainThreadHelper.InvokeOnMainThread(outputPort.ShowRemoveAdsButton);
			}
			else {
				MainThreadHelper.InvokeOnMainThread(outputPort.HideRemoveAdsButton);
			}
		}

		private void PurchaseRemoveAds() {
			System.Action onSuccess = () => {
				// Checked again after buying so that the button hides once the manager reports the
				// product as purchased.
				UpdateRemoveAdsButtonVisibility();
				outputPort.HideActivityIndicatorHUD();
				outputPort.ShowPurchaseSuccessMesssage();
			};

			System.Action onFailure = () => {
				outputPort.HideActivityIndicatorHUD();
				outputPort.ShowPurchaseFailureMesssage();
			};
		    
			outputPort.ShowActivityIndicatorHUD();
            userProductsManager.PurchaseProduct(userProductsManager.RemoveAdsProduct, purchaseSourceId, onSuccess, onFailure);
        }
    }
}
