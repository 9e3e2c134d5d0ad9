/*
 * Declares lookup of the author info object for a pack id.
 */
using LorvoVan.CrosswordBase.Model.Authors.API;

namespace LorvoVan.CrosswordBase.Model.Helpers.API
{
    public interface IPackAuthorHelper
    {
        IPackAuthorInfo GetPackAuthorInfo(string packId);
    }
}
