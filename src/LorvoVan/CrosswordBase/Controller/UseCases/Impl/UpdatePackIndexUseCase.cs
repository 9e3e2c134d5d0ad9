using System;
using System.Collections.Generic;
using System.Linq;
using LorvoVan.CrosswordBase.Controller.Index.API;
using LorvoVan.CrosswordBase.Controller.UseCases.API;
using LorvoVan.CrosswordBase.Model.Downloaders.API;
using LorvoVan.CrosswordBase.Model.Packs.API;
using LorvoVan.CrosswordBase.Model.Packs.Index.API;
using UnityEngine;

namespace LorvoVan.CrosswordBase.Controller.UseCases.Impl
{
    /// <summary>
    /// Downloads the packs of the downloader's index that the local index lacks, saves them, adds
    /// them to the index and hands the changed index on to the user's packs. Exactly one callback
    /// runs, with the new packs (none when nothing is new) or on any failure.
    /// </summary>
    public class UpdatePackIndexUseCase : IUpdatePackIndexUseCase
    {
        private readonly IPackIndexManager packIndexManager;
        private readonly IPacksDownloader packsDownloader;
        private readonly SavePacksUseCase savePacksUseCase;
        private readonly IUpdateUserPacksUseCase updateUserPacksUseCase;

        public UpdatePackIndexUseCase(IPackIndexManager packIndexManager, IPacksDownloader packsDownloader, SavePacksUseCase savePacksUseCase, IUpdateUserPacksUseCase updateUserPacksUseCase)
        {
            this.packIndexManager = packIndexManager;
            this.packsDownloader = packsDownloader;
            this.savePacksUseCase = savePacksUseCase;
            this.updateUserPacksUseCase = updateUserPacksUseCase;
        }

        public void Update(Action<IList<IPack>> success, Action error)
        {
            try
            {
                packsDownloader.GetPackIndex(index => HandlePackIndex(index, success, error), error);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                error.InvokeSafely();
            }
        }

        protected virtual void ShufflePuzzlesIfNeeded(IList<IPack> newPacks)
        {
        }

        private void HandlePackIndex(IPackIndex index, Action<IList<IPack>> success, Action error)
        {
            try
            {
                var knownIds = new HashSet<string>(packIndexManager.Index.Packs.Select(p => p.PackId));
                var newInfos = index.Packs.Where(p => !knownIds.Contains(p.PackId)).ToList();
                if (newInfos.Count == 0)
                {
                    updateUserPacksUseCase.HandlePackIndexChanged();
                    success.InvokeSafely(new List<IPack>());
                    return;
                }
                packsDownloader.DownloadPacks(newInfos.Select(p => p.PackId).ToList(), packs => HandleNewPacks(newInfos, packs, success, error), error);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                error.InvokeSafely();
            }
        }

        private void HandleNewPacks(IList<IPackInfo> newInfos, IList<IPack> newPacks, Action<IList<IPack>> success, Action error)
        {
            try
            {
                ShufflePuzzlesIfNeeded(newPacks);
                // The metadata is saved before the ids enter the index, because listing the index
                // loads the metadata of every indexed pack.
                savePacksUseCase.SavePacks(newPacks);
                var downloadedIds = new HashSet<string>(newPacks.Select(p => p.PackId));
                packIndexManager.AddToIndex(newInfos.Where(p => downloadedIds.Contains(p.PackId)).ToList());
                updateUserPacksUseCase.HandlePackIndexChanged();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                error.InvokeSafely();
                return;
            }
            success.InvokeSafely(newPacks);
        }
    }
}
