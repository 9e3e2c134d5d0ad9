/*
 * Ports for restoring purchased products: the UI reports the restore click, and the output port
 * shows the activity HUD and a success or failure message.
 */
using Brametor.Common.Purchasing.API;
using Brametor.Common.UseCases.Base.API;
using LorvoVan.CrosswordBase.UI.UseCases.API;

namespace LorvoVan.CrosswordBase.UI.UseCases.RestoreProducts.API {
    public interface IRestoreProductsUseCase : IUseCaseInputPort {

        void NotifyRestoreProductsButtonClicked();

    }

    public interface IRestoreProductsUseCaseOutputPort : IActivityIndicatorOutputPort {

        void ShowRestoreProductsSuccessMesssage();
        void ShowRestoreProductsFailureMesssage();

    }

}
