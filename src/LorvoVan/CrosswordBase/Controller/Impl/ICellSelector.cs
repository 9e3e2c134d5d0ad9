/*
 * Declares selection of a single game cell, with no orientation argument.
 */
using LorvoVan.CrosswordBase.Controller.API.Cells;

namespace LorvoVan.CrosswordBase.Controller.Impl
{
    public interface ICellSelector
    {
        void SelectCell (IGameCell cell);
    }
}
