/*
 * Stores a batch of packs by saving their metadata and then each pack's puzzles. Calls on one
 * instance are serialized by a private lock, so two batches never interleave their writes.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Model.Packs.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using LorvoVan.CrosswordBase.Storage.API;

namespace LorvoVan.CrosswordBase.Controller.UseCases.Impl
{
    public class SavePacksUseCase
    {
        private readonly IPackMetadataManager packMetadataManager;
        private readonly ICrosswordPuzzleStorage puzzleStorage;

        private readonly object _syncRoot = new object();

        public SavePacksUseCase(IPackMetadataManager packMetadataManager, ICrosswordPuzzleStorage puzzleStorage)
        {
            this.packMetadataManager = packMetadataManager;
            this.puzzleStorage = puzzleStorage;
        }

        /// <summary>
        /// An empty list returns without saving, so the metadata manager's empty-list exception is
        /// never reached from here. Metadata is written before the puzzles for every pack.
        /// </summary>
        public void SavePacks(IList<IPack> packs)
        {
            lock (_syncRoot)
            {
                if (packs.Count > 0)
                {
                    CreateAndSavePacksMetadatas(packs);
                    SavePacksPuzzles(packs);
                }
            }
        }

        private IList<IPackMetadata> CreateAndSavePacksMetadatas(IList<IPack> packs)
        {
            return packMetadataManager.AddPacks(packs);
        }

        /// <summary>
        /// Saves each pack's puzzle list in one call per pack, in list order.
        /// </summary>
        private void SavePacksPuzzles(IList<IPack> packs)
        {
            foreach (IPack pack in packs)
            {
                puzzleStorage.Save(pack.CrosswordPuzzles);
            }
        }
    }
}
