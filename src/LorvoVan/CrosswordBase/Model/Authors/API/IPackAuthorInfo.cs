/*
 * Declares per-pack lookups: whether a pack id matches, and its size, difficulty and shape
 * strings.
 */
namespace LorvoVan.CrosswordBase.Model.Authors.API
{
    public interface IPackAuthorInfo
    {
        bool Matches (string packId);
        string GetPackSize (string packId);
        string GetPackDifficulty (string packId);
        string GetPackShape(string packId);
    }
}
