/*
 * Declares a single parameterless event signalling that listeners should refresh.
 */
using System;

namespace LorvoVan.CrosswordBase.Controller.RefreshReporters.API
{
    public interface IRefreshReporter
    {
        event EventHandler ShouldRefresh;
    }
}
