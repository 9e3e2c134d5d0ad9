/*
 * Combines a local and a remote IPacksDownloader, trying the local one first and falling back to
 * the remote one. The local pack index is tried only while a player-preferences flag is unset, and
 * only if the index manager holds no packs. For packs, whatever the local source returns is kept,
 * only the missing ids are fetched remotely, and the caller gets both lists joined.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brametor.Common.Utils;
using LorvoVan.CrosswordBase.Controller.Index.API;
using LorvoVan.CrosswordBase.Model.Downloaders.API;
using LorvoVan.CrosswordBase.Model.Packs.API;
using LorvoVan.CrosswordBase.Model.Packs.Index.API;

namespace LorvoVan.CrosswordBase.Model.Downloaders.Impl
{
    public class PacksDownloaderProxy : IPacksDownloader
    {
        private readonly IPacksDownloader localDownloader;
        private readonly IPacksDownloader remoteDownloader;
        private readonly IPackIndexManager packIndexManager;

        public PacksDownloaderProxy(IPacksDownloader localDownloader, IPacksDownloader remoteDownloader, IPackIndexManager packIndexManager)
        {
            this.localDownloader = localDownloader;
            this.remoteDownloader = remoteDownloader;
            this.packIndexManager = packIndexManager;
        }

        #region IPacksDownloader implementation

        public void GetPackIndex(Action<IPackIndex> successAction, Action errorAction)
        {
            if (ShouldGetPackIndexFromLocalDownloader)
            {
                // If the local index fails, the same request goes to the remote downloader with
                // the caller's original callbacks, so errorAction runs only when both fail.
                Action onErrorAction = () => remoteDownloader.GetPackIndex(successAction, errorAction);
                localDownloader.GetPackIndex(successAction, onErrorAction);
            }
            else
            {
                remoteDownloader.GetPackIndex(successAction, errorAction);
            }
        }

        public void DownloadPacks(IList<string> packsIds, Action<IList<IPack>> successAction, Action errorAction)
        {
            Action<IList<IPack> > onLocalSuccessAction = (localPacks) =>
            {
                // Only counts are compared, and a full local result reaches the caller without any
                // remote call.
                if (localPacks.Count == packsIds.Count)
                {
                    successAction.InvokeSafely(localPacks);
                }
                else
                {
                    // Example: requesting A, B, C with local packs A and C sends [B] to the remote
                    // downloader.
                    var unloadedIds = packsIds.Except(localPacks.Select(p => p.PackId)).ToList();

                    Action<IList<IPack>> onRemoteSuccessAction = (remotePacks) =>
                    {
                        // Local packs come first, then remote ones; a remote failure calls
                        // errorAction and the local packs are dropped.
                        var allPacks = localPacks.Concat(remotePacks).ToList();
                        successAction.InvokeSafely(allPacks);
                    };

                    remoteDownloader.DownloadPacks(unloadedIds, onRemoteSuccessAction, errorAction);
                }
            };

            Action onLocalErrorAction = () => remoteDownloader.DownloadPacks(packsIds, successAction, errorAction);

            localDownloader.DownloadPacks(packsIds, onLocalSuccessAction, onLocalErrorAction);
        }

        #endregion

        private bool ShouldGetPackIndexFromLocalDownloader
        {
            get
            {
                // Reading this property has a side effect: the first read stores the flag, so
                // later reads return false even if that local attempt failed.
                var packIndexLocalLoadAttemptPerformed = PlayerPrefsHelper.GetBool("mobi.lorvovan.crossword.packIndexLocalLoadAttemptPerformed");
                if (!packIndexLocalLoadAttemptPerformed)
                {
                    PlayerPrefsHelper.SetBool("mobi.lorvovan.crossword.packIndexLocalLoadAttemptPerformed", true);

                    var packIndex = packIndexManager.Index;
                    return packIndex == null || packIndex.Packs.Count == 0;
                }

                return false;
            }
        }
    }
}
