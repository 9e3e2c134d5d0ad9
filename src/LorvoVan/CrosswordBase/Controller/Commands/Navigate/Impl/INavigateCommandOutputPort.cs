/*
 * Declares a single callback that receives a target cell and the orientation to select it with.
 */
using LorvoVan.CrosswordBase.Controller.API.Cells;
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Controller.Commands.Navigate.Impl
{
    public interface INavigateCommandOutputPort
    {
        void Select (IGameCell cell, EntryOrientation orientation);
    }
}
