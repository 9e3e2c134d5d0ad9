/*
 * Declares the row and column that every model grid cell reports.
 */
namespace LorvoVan.CrosswordBase.Model.Entities.Cells.API
{
    public interface IGridCell
    {
        int Row { get;  }
        int Column { get; }
    }
}
