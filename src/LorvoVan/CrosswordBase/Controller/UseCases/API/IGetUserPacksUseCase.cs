using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Controller.UseCases.API
{
    public interface IGetUserPacksUseCase : IUserPacksListener
    {
        IList<IPackMetadata> UserPacks { get; }
    }
}
