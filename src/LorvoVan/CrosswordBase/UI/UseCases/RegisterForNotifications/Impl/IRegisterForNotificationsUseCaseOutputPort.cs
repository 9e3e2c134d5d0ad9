/*
 * Output port that asks for notification permissions and answers through yesAction or noAction.
 */
namespace LorvoVan.CrosswordBase.UI.UseCases.RegisterForNotifications.Impl {

    public interface IRegisterForNotificationsUseCaseOutputPort {

        void AskForNotificationsPermissions(System.Action yesAction, System.Action noAction);

    }

}
