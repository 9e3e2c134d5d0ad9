/*
 * Declares a parameterless command that returns a list of pack metadata.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Model.Commands.API
{
    public interface IListPacksCommand
    {
        IList<IPackMetadata> Do();
    }
}
