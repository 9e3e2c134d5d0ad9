using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Controller.UseCases.API
{
    /// <summary>
    /// Returns pack metadata from the pack index.
    /// </summary>
    public interface IGetIndexPacksUseCase
    {
        IPackMetadata GetPack(string packId);

        IList<IPackMetadata> GetPacks(IList<string> packIds);

        /// <summary>
        /// Returns all indexed packs except those in exclude; null excludes nothing.
        /// With a null exclude list, every pack in the index is returned.
        /// </summary>
        IList<IPackMetadata> GetPacks(IList<IPackMetadata> exclude = null);
    }
}
