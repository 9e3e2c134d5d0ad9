/*
 * Declares access to the most recent user pack list as a concrete List.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Controller.UseCases.API
{
    public interface IUserPacksListener
    {
         List<IPackMetadata> LastUserPacks { get;  }
    }
}
