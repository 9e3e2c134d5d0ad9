namespace LorvoVan.CrosswordBase.Model.UserData.API.Metadata
{
    /// <summary>
    /// Saved state of one square of the player's grid.
    /// </summary>
    public interface IUserCellMetadata
    {
    }
}
