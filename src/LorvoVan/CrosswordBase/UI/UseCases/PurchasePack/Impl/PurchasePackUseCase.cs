/*
 * Buys a content pack. The activity indicator is shown, the product manager is asked to buy, and
 * the matching callback hides the indicator and shows a success or failure message. On success the
 * pack is first handed to the output port as purchased. The event methods are empty, because the
 * class listens to nothing.
 */
using Brametor.Common.Purchasing.API;
using Brametor.Common.UseCases.Base.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using LorvoVan.CrosswordBase.UI.UseCases.PurchasePack.API;
using LorvoVan.CrosswordBase.Purchasing.API.Products;

namespace LorvoVan.CrosswordBase.UI.UseCases.PurchasePack.Impl
{
    public class PurchasePackUseCase : IPurchasePackUseCase
    {
        private readonly IUserProductsManager productsManager;
        private readonly IPurchasePackUseCaseOutputPort outputPort;
        private readonly string purchaseSourceId;

        public PurchasePackUseCase(IUserProductsManager productsManager, IPurchasePackUseCaseOutputPort outputPort, string purchaseSourceId)
        {
            this.productsManager = productsManager;
            this.outputPort = outputPort;
            this.purchaseSourceId = purchaseSourceId;
        }

        public void NotifyPurchaseButtonClicked(IPackMetadata packMetadata, IProduct packProduct)
        {
            // The pack is reported as purchased before the indicator is hidden and the
            // confirmation is shown.
            System.Action onSuccess = () => {
                outputPort.HandlePackPurchased(packMetadata);
                outputPort.HideActivityIndicatorHUD();
                outputPort.ShowPurchasePackSuccessMesssage(packMetadata, packProduct);
            };

            System.Action onFailure = () => {
                outputPort.HideActivityIndicatorHUD();
                outputPort.ShowPurchasePackFailureMesssage();
            };

            // The indicator goes up before the purchase starts, which is why each callback has to
            // hide it again.
            outputPort.ShowActivityIndicatorHUD();
            productsManager.PurchaseProduct(packProduct, purchaseSourceId, onSuccess, onFailure);
        }

        public void RegisterForEvents()
        {            
        }

        public void UnregisterForEvents()
        {            
        }
    }
}
