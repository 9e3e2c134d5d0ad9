/*
 * Ports for a remove-ads preface: Start takes onFinished, and the output port shows the offer with
 * skip and click callbacks, an activity HUD and result messages.
 */
using System;
using Brametor.Common.UseCases.Base.API;
using LorvoVan.CrosswordBase.UI.UseCases.API;

namespace LorvoVan.CrosswordBase.UseCases.RemoveAdsPreface.API {

    public interface IRemoveAdsPrefaceUseCase : IUseCaseInputPort {

        void Start(Action onFinished);

    }

    public interface IRemoveAdsPrefaceUseCaseOutputPort {

        void ShowRemoveAdsPreface(Brametor.Common.Purchasing.API.IProduct removeAdsProduct, System.Action removeAdsSkipped, System.Action removeAdsClicked);

        void ShowActivityIndicatorHUD();
        void HideActivityIndicatorHUD();

        /// <summary>
        /// Both result messages take an onDone callback, unlike the message calls of the other
        /// remove-ads ports.
        /// </summary>
        void ShowRemoveAdsPurchaseSuccessMesssage(System.Action onDone);
        void ShowRemoveAdsPurchaseFailureMesssage(System.Action onDone);

    }

}
