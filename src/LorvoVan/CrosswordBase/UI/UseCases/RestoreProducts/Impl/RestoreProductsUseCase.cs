/*
 * Restores earlier purchases when the button is clicked. The activity indicator is shown, the
 * restore is requested, and a callback hides the indicator and reports success or failure. The
 * class subscribes to no events.
 */
using Brametor.Common.UseCases.Base.API;
using LorvoVan.CrosswordBase.Purchasing.API.Products;
using LorvoVan.CrosswordBase.UI.UseCases.RestoreProducts.API;

namespace LorvoVan.CrosswordBase.UI.UseCases.RestoreProducts.Impl
{
    public class RestoreProductsUseCase : IRestoreProductsUseCase {
		private readonly IUserProductsManager userProductsManager;
		private readonly IRestoreProductsUseCaseOutputPort outputPort;

		public RestoreProductsUseCase(IUserProductsManager userProductsManager, IRestoreProductsUseCaseOutputPort outputPort) {
			this.userProductsManager = userProductsManager;
			this.outputPort = outputPort;
		}

		public void RegisterForEvents() {
		}

		public void UnregisterForEvents() {
		}

		public void NotifyRestoreProductsButtonClicked() {
			System.Action onSuccess = () => {
				outputPort.HideActivityIndicatorHUD();
				outputPort.ShowRestoreProductsSuccessMesssage();
			};

			System.Action onFailure = () => {
				outputPort.HideActivityIndicatorHUD();
				outputPort.ShowRestoreProductsFailureMesssage();
			};

			// The indicator is shown first, and each callback hides it again before its message.
			outputPort.ShowActivityIndicatorHUD();
			userProductsManager.RestorePurchasedProducts(onSuccess, onFailure);
		}
    }
}
