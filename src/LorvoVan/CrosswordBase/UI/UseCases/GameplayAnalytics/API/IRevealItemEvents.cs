/*
 * Exposes one event, raised when a reveal item is consumed.
 */
using System;

namespace LorvoVan.CrosswordBase.UI.UseCases.GameplayAnalytics.API {

    public interface IRevealItemEvents {

        event EventHandler<RevealItemEventArgs> RevealItemConsumed;

    }

}
