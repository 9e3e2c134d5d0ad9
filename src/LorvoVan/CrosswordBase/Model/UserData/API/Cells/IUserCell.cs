namespace LorvoVan.CrosswordBase.Model.UserData.API.Cells
{
    /// <summary>
    /// One square of the player's copy of the grid.
    /// </summary>
    public interface IUserCell
    {
    }
}
