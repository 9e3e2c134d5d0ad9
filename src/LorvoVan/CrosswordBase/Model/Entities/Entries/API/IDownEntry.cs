namespace LorvoVan.CrosswordBase.Model.Entities.Entries.API
{
    /// <summary>
    /// An entry read from top to bottom.
    /// </summary>
    public interface IDownEntry : IEntry
    {
    }
}
