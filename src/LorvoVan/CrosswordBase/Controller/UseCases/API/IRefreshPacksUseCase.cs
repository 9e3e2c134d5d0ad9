/*
 * Declares a pack refresh whose void Refresh reports start, failure and completion only through
 * events, with IsRefreshing to check in between.
 */
using System;

namespace LorvoVan.CrosswordBase.Controller.UseCases.API
{
    public interface IRefreshPacksUseCase
    {
        void Refresh();

        bool IsRefreshing { get; }

        event EventHandler RefreshStarted;
        event EventHandler RefreshFailed;
        event EventHandler<RefreshPacksUseCaseEventArgs> RefreshCompleted;
    }
}
