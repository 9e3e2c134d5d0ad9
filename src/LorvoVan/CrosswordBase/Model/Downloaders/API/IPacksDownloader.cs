/*
 * Declares two callback-based downloads: the pack index, and packs for a list of ids. Each has a
 * success action receiving the result and a parameterless error action.
 */
using System;
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Packs.Index.API;
using LorvoVan.CrosswordBase.Model.Packs.API;

namespace LorvoVan.CrosswordBase.Model.Downloaders.API
{
    public interface IPacksDownloader
    {
        void GetPackIndex (Action<IPackIndex> successAction, Action errorAction);
        void DownloadPacks(IList<string> packsIds, Action<IList<IPack>> successAction, Action errorAction);
    }
}
