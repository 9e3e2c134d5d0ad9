/*
 * Declares a cell's selected flag and an event carrying CellSelectionStateEventArgs.
 */
using System;

namespace LorvoVan.CrosswordBase.Controller.API.Cells
{
    public interface ICellSelectionStateManager
    {
        event EventHandler<CellSelectionStateEventArgs> Changed;
        bool IsSelected { get; }
    }
}
