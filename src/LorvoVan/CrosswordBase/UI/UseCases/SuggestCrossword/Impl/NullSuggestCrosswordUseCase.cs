/*
 * Implements ISuggestCrosswordUseCase with empty members, so callers can register, unregister and
 * forward button clicks with no effect.
 */
using Brametor.Common.UseCases.Base.API;
using LorvoVan.CrosswordBase.UI.UseCases.SuggestCrossword.API;

namespace LorvoVan.CrosswordBase.UI.UseCases.SuggestCrossword.Impl {

    public class NullSuggestCrosswordUseCase : ISuggestCrosswordUseCase {

        public NullSuggestCrosswordUseCase()
        {
        }

        public void RegisterForEvents() {
        }

        public void UnregisterForEvents() {
        }

        public void NotifySuggestCrosswordButtonClicked() {
        }
    }
}
