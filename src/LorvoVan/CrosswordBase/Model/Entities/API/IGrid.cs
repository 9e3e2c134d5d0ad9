/*
 * Declares the model grid as a two-dimensional array of cells.
 */
using LorvoVan.CrosswordBase.Model.Entities.Cells.API;

namespace LorvoVan.CrosswordBase.Model.Entities.API
{
    public interface IGrid
    {
        IGridCell[,] Cells { get; }
    }
}
