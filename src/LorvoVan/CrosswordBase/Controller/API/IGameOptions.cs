/*
 * Declares a read-only view of three gameplay options, with a Changed event for listeners.
 */
using System;

namespace LorvoVan.CrosswordBase.Controller.API
{
    public interface IGameOptions
    {
        event EventHandler Changed;

        bool LockCorrectWords { get; }
        bool ShowAnswerLength { get; }
        bool ShowErrors { get; }
    }
}
