/*
 * Declares an index entry that pairs a pack id with a product id.
 */
namespace LorvoVan.CrosswordBase.Model.Packs.Index.API
{
    public interface IPackInfo
    {
        string PackId { get; }
        string ProductId { get; }
    }
}
