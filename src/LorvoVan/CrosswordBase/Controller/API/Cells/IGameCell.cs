/*
 * Declares the row and column that game cells, white squares included, expose.
 */
namespace LorvoVan.CrosswordBase.Controller.API.Cells
{
    public interface IGameCell
    {
        int Row { get; }
        int Column { get; }
    }
}
