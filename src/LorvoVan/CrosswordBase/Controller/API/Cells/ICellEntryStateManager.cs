/*
 * Declares a per-cell view of the states of the across and down entries through the cell, with a
 * Changed event.
 */
using System;

namespace LorvoVan.CrosswordBase.Controller.API.Cells
{
    public enum EntryState
    {
        Default,
        Correct
    }

    public interface ICellEntryStateManager
    {
        event EventHandler<CellEntryStateEventArgs> Changed;

        EntryState ParentAcrossEntryState { get; }
        EntryState ParentDownEntryState { get; }
    }
}
