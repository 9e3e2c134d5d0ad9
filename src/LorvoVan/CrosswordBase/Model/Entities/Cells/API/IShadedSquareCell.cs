namespace LorvoVan.CrosswordBase.Model.Entities.Cells.API
{
    /// <summary>
    /// A blocked square, which holds no letter.
    /// </summary>
    public interface IShadedSquareCell : IGridCell
    {
    }
}
