namespace LorvoVan.CrosswordBase.Model.Entities.Entries.API
{
    /// <summary>
    /// An entry read from left to right.
    /// </summary>
    public interface IAcrossEntry : IEntry
    {
    }
}
