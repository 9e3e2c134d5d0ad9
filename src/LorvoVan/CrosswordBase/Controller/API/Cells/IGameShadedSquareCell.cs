namespace LorvoVan.CrosswordBase.Controller.API.Cells
{
    /// <summary>
    /// A blocked square of the game grid.
    /// </summary>
    public interface IGameShadedSquareCell : IGameCell
    {
    }
}
