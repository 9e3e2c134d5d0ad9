using System;
using Brametor.Common.UseCases.Base.API;

namespace LorvoVan.CrosswordBase.UseCases.GameClosedInterstitial.API {

    /// <summary>
    /// Why a game was closed, reported with interstitial events.
    /// </summary>
    public enum GameCloseEvent {
        GameCompleted,
        GameAbandoned
    }

    /// <summary>
    /// Raised around showing an interstitial when a game is closed.
    /// </summary>
    public interface IGameClosedInterstitialUseCaseEvents {

        event EventHandler<GameCloseEventArgs> InterstitialPresented;
        event EventHandler<GameCloseEventArgs> InterstitialDismissed;

    }

    /// <summary>
    /// Shows an interstitial when a game is closed, completed or abandoned.
    /// </summary>
    public interface IGameClosedInterstitialUseCase : IUseCaseInputPort, IGameClosedInterstitialUseCaseEvents {
    }

}
