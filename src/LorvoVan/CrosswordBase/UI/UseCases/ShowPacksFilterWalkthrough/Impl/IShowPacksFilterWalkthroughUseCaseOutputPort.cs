/*
 * Output port with one call that shows the packs-filter walkthrough.
 */
namespace LorvoVan.CrosswordBase.UI.UseCases.ShowPacksFilterWalkthrough.Impl {

    public interface IShowPacksFilterWalkthroughUseCaseOutputPort {

        void ShowPacksFilterWalkthrough();

    }

}
