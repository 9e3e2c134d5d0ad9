/*
 * Exposes the current user's packs as metadata and also listens for changes to them.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Controller.UseCases.API
{
    public interface IGetUserPacksUseCase : IUserPacksListener
    {
        IList<IPackMetadata> UserPacks { get; }
    }
}
