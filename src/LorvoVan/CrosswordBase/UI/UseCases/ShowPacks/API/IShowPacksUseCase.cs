/*
 * Ports for listing packs: the UI reports menu opening, retries and filter changes, and the use
 * case answers with a loading HUD, a background spinner, a pack list or an empty-list message.
 */
using Brametor.Common.UseCases.Base.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using LorvoVan.CrosswordBase.UI.UseCases.API;

namespace LorvoVan.CrosswordBase.UI.UseCases.ShowPacks.API {

    public interface IShowPacksUseCase : IUseCaseInputPort {

        void NotifyMenuOpened();
        void NotifyRetryButtonClicked();
        void NotifyShowPacksFilterChanged();

    }

    public interface IShowPacksUseCaseOutputPort {

        void ShowLoadingPacksHUD();
        void ShowLoadingPacksInBackgroundSpinner();
        void HideLoadingPacksInBackgroundSpinner();

        void ShowPacks(System.Collections.Generic.IList<IPackMetadata> packMetadatas);
        void ShowEmptyPacksMessage();

    }

}
