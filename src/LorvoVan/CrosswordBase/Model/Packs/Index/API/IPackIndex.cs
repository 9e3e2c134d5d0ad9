/*
 * Declares the index as a list of pack infos.
 */
using System.Collections.Generic;

namespace LorvoVan.CrosswordBase.Model.Packs.Index.API
{
    public interface IPackIndex
    {
        IList<IPackInfo> Packs { get; }
    }
}
