/*
 * Declares the current pack index and two AddToIndex overloads, one for a single pack info and one
 * for a list.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Packs.Index.API;

namespace LorvoVan.CrosswordBase.Controller.Index.API
{
    public interface IPackIndexManager
    {
        IPackIndex Index { get; }

        void AddToIndex (IPackInfo packInfo);
        void AddToIndex (IList<IPackInfo> packInfos);
    }
}
