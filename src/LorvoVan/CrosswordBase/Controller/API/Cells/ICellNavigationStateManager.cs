/*
 * Declares a cell's navigation highlight, which is one of three NavigationState values. It also
 * carries the EntryOrientation the highlight refers to and a Changed event.
 */
using System;
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Controller.API.Cells
{
    public enum NavigationState
    {
        Default,
        HighlightedMain,
        HighlightedSecondary
    }

    public interface ICellNavigationStateManager
    {
        event EventHandler<CellNavigationStateEventArgs> Changed;

        NavigationState State { get; }
        EntryOrientation Orientation { get; }
    }
}
