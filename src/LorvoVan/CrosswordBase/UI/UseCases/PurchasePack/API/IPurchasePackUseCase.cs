/*
 * Ports for buying a pack: the UI reports a purchase click with the pack's metadata and product,
 * and the use case answers through the output port.
 */
using Brametor.Common.Purchasing.API;
using Brametor.Common.UseCases.Base.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using LorvoVan.CrosswordBase.UI.UseCases.API;

namespace LorvoVan.CrosswordBase.UI.UseCases.PurchasePack.API {

    public interface IPurchasePackUseCase : IUseCaseInputPort {

        void NotifyPurchaseButtonClicked(IPackMetadata packMetadata, IProduct packProduct);

    }

    /// <summary>
    /// Inherits the activity HUD show and hide calls from IActivityIndicatorOutputPort.
    /// </summary>
    public interface IPurchasePackUseCaseOutputPort : IActivityIndicatorOutputPort {

        void HandlePackPurchased(IPackMetadata packMetadata);
        void ShowPurchasePackSuccessMesssage(IPackMetadata packMetadata, IProduct packProduct);
        /// <summary>
        /// Takes no arguments, unlike the success message, so it names no pack or product.
        /// </summary>
        void ShowPurchasePackFailureMesssage();

    }

}
