/*
 * Input port for the remove-ads reminder: call Start, then report remove-ads button clicks.
 */
using Brametor.Common.UseCases.Base.API;
using LorvoVan.CrosswordBase.UI.UseCases.API;

namespace LorvoVan.CrosswordBase.UI.UseCases.RemoveAdsReminder.API {

    public interface IRemoveAdsReminderUseCase : IUseCaseInputPort {

        void Start();

        void NotifyRemoveAdsButtonClicked();

    }

}
