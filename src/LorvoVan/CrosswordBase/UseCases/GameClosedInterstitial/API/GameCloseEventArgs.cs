/*
 * Event arguments that carry the GameCloseEvent passed to the constructor, exposed as a read-only
 * field.
 */
using System;

namespace LorvoVan.CrosswordBase.UseCases.GameClosedInterstitial.API {

    public class GameCloseEventArgs : EventArgs {

        public readonly GameCloseEvent CloseEvent;

        public GameCloseEventArgs(GameCloseEvent closeEvent) {
            this.CloseEvent = closeEvent;
        }
    }
}
