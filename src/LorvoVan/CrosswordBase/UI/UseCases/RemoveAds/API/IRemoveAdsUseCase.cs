/*
 * Ports for the remove-ads purchase: Start and the button click drive the use case, which shows or
 * hides the button, asks for confirmation and reports the result through the output port.
 */
using System;
using Brametor.Common.Purchasing.API;
using Brametor.Common.UseCases.Base.API;
using LorvoVan.CrosswordBase.UI.UseCases.API;

namespace LorvoVan.CrosswordBase.UI.UseCases.RemoveAds.API {

    public interface IRemoveAdsUseCase : IUseCaseInputPort {

        void Start();

        void NotifyRemoveAdsButtonClicked(bool skipConfirmation = false);

    }

    public interface IRemoveAdsUseCaseOutputPort : IActivityIndicatorOutputPort {

        void ShowRemoveAdsButton();
        void HideRemoveAdsButton();

        /// <summary>
        /// Takes only a confirm callback, with no callback for declining.
        /// </summary>
        void ShowRemoveAdsConfirmationHUD(IProduct removeAdsProduct, Action confirmAction);

        void ShowPurchaseSuccessMesssage();
        void ShowPurchaseFailureMesssage();

    }

}
