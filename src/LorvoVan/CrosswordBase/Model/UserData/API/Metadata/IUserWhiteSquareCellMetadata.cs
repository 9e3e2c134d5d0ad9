/*
 * Declares a read-only revealed flag on top of IUserCellMetadata.
 */
namespace LorvoVan.CrosswordBase.Model.UserData.API.Metadata
{
    public interface IUserWhiteSquareCellMetadata : IUserCellMetadata
    {
        bool Revealed { get; }
    }
}
