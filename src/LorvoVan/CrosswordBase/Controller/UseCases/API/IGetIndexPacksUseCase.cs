using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Controller.UseCases.API
{
    public interface IGetIndexPacksUseCase
    {
        IPackMetadata GetPack(string packId);

        IList<IPackMetadata> GetPacks(IList<string> packIds);

        /// <summary>
        /// With a null exclude list, every pack in the index is returned.
        /// </summary>
        IList<IPackMetadata> GetPacks(IList<IPackMetadata> exclude = null);
    }
}
