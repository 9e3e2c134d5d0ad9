/*
 * Declares the gameplay actions a scene can name and the events that gameplay and assistance code
 * raise, with completion and congratulations HUD events carrying typed arguments.
 */
using System;
using LorvoVan.CrosswordBase.UseCases.LookUp.API;

namespace LorvoVan.CrosswordBase.UI.Scenes {
    enum GameAction {
        RevealItemUsed,
        CellTouched,
        ClueTouched,
        KeyboardButtonTouched
    }

    public interface ICrosswordGameplayEvents {

        event EventHandler<EntryCompletedEventArgs> EntryCompleted;

        /// <summary>
        /// A plain EventHandler, so abandonment carries no data beyond the sender.
        /// </summary>
        event EventHandler GameAbandoned;

        event EventHandler<CongratulationsHUDEventArgs> CongratulationsHUDShown;
        event EventHandler<CongratulationsHUDEventArgs> CongratulationsHUDDismissed;

    }

    public interface IAssistanceEvents {

        event EventHandler ClearedErrors;

    }

}
