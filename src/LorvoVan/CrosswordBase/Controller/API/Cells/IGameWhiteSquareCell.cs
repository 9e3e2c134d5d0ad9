/*
 * Declares a playable square with its entered letter, optional clue number and revealed flag. It
 * has events for reveal changes, letter entry and clearing, and the four state-manager views
 * defined alongside it: navigation, entry, selection and value.
 */
using System;

namespace LorvoVan.CrosswordBase.Controller.API.Cells
{
    public interface IGameWhiteSquareCell : IGameCell
    {
        char Letter { get; }
        int? Number { get; }
        bool Revealed { get; }

        bool IsEmpty();

        event EventHandler RevealedValueChanged;
        event EventHandler<CellLetterEventArgs> LetterSet;
        event EventHandler Cleared;

        ICellNavigationStateManager CellNavigationStateManager { get; }
        ICellEntryStateManager CellEntryStateManager { get; }
        ICellSelectionStateManager CellSelectionStateManager { get; }
        ICellValueStateManager CellValueStateManager { get; }
    }
}
