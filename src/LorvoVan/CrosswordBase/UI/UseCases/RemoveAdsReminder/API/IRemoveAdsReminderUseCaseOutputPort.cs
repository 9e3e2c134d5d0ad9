/*
 * Output port that shows a reminder for the given remove-ads product.
 */
using Brametor.Common.Purchasing.API;

namespace LorvoVan.CrosswordBase.UI.UseCases.RemoveAdsReminder.API {

    public interface IRemoveAdsReminderUseCaseOutputPort {

        void ShowRemoveAdsReminder(IProduct removeAdsProduct);

    }

}
