/*
 * Output port for showing and hiding an activity HUD, extended by several use-case ports.
 */
namespace LorvoVan.CrosswordBase.UI.UseCases.API {

    public interface IActivityIndicatorOutputPort {

        void ShowActivityIndicatorHUD();
        void HideActivityIndicatorHUD();

    }

}
