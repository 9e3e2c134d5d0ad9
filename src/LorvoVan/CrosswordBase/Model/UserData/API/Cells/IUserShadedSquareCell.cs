namespace LorvoVan.CrosswordBase.Model.UserData.API.Cells
{
    /// <summary>
    /// A blocked square of the player's grid.
    /// </summary>
    public interface IUserShadedSquareCell : IUserCell
    {
    }
}
