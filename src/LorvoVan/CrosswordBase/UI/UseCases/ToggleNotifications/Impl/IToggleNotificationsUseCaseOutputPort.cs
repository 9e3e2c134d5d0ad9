/*
 * Output port that dismisses the notifications button or shows a toggle with its value.
 */
namespace LorvoVan.CrosswordBase.UI.UseCases.ToggleNotifications.Impl {

    public interface IToggleNotificationsUseCaseOutputPort {

        void DismissNotificationsButton();
        void ShowNotificationsToggle(bool value);

    }

}
