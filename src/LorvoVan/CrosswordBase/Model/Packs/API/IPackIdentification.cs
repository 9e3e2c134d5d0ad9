/*
 * Declares the pack id shared by IPack, IPackDescription and IPackMetadata.
 */
namespace LorvoVan.CrosswordBase.Model.Packs.API
{
    public interface IPackIdentification
    {
        string PackId { get; }
    }
}
