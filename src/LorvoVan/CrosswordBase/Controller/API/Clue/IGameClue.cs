/*
 * Declares a clue as gameplay sees it: text, number, orientation and answer. It also has a Default
 * or Selected state, a correctness flag and a parameterless Changed event.
 */
using System;
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Controller.API.Clue
{
    public enum GameClueState
    {
        Default,
        Selected
    }

    public interface IGameClue
    {
        string Text { get; }
        int Number { get; }
        GameClueState State { get; }
        bool IsCorrect { get; }
        EntryOrientation Orientation { get; }

        string Answer { get; }

        event EventHandler Changed;
    }
}
