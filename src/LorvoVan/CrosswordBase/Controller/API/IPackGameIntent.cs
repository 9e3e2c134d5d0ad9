/*
 * Extends a game intent with pack metadata alongside the puzzle metadata.
 */
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Controller.API
{
    public interface IPackGameIntent : IGameIntent
    {
        IPackMetadata PackMetadata { get; }
    }
}
