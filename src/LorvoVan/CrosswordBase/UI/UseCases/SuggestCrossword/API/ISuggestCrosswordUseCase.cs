/*
 * Ports for suggesting a crossword: a button click reaches the use case, and the suggestion HUD
 * hands its data back through onSuggested as a string-keyed dictionary.
 */
using System;
using Brametor.Common.UseCases.Base.API;

namespace LorvoVan.CrosswordBase.UI.UseCases.SuggestCrossword.API {

    public interface ISuggestCrosswordUseCase : IUseCaseInputPort {

        void NotifySuggestCrosswordButtonClicked();

    }

    public interface ISuggestCrosswordUseCaseOutputPort {

        void ShowSuggestCrosswordButton(bool animated);
        void HideSuggestCrosswordButton();

        void ShowSuggestCrosswordHUD(Action<System.Collections.Generic.Dictionary<string, object>> onSuggested);

    }

}
