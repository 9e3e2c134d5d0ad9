/*
 * Turns packs into stored pack metadata and loads it back by id, through a single storage object.
 * AddPacks builds a metadata record per pack, with default puzzle records copied from each pack's
 * puzzles, and saves them one by one. Save sends a single record down the same saving path. The
 * loading methods read straight from storage, and the list form drops ids for which storage
 * returns null.
 */
using System;
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Metadata.API;
using LorvoVan.CrosswordBase.Model.Metadata.Impl;
using LorvoVan.CrosswordBase.Model.Packs.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using LorvoVan.CrosswordBase.Storage.API;

namespace LorvoVan.CrosswordBase.Controller.Impl
{
    public class PackMetadataManager : IPackMetadataManager, IPackMetadataLoader
    {
        private readonly IPackMetadataStorage packMetadataStorage;

        public PackMetadataManager(IPackMetadataStorage packMetadataStorage)
        {
            if (packMetadataStorage == null)
            {
                throw new ArgumentNullException("packMetadataStorage");
            }
            this.packMetadataStorage = packMetadataStorage;
        }

        /// <summary>
        /// Null or empty input is rejected before anything is built or saved. The records are all
        /// built first and then saved, and the same list that was saved is returned.
        /// </summary>
        public IList<IPackMetadata> AddPacks(IList<IPack> packs)
        {
            if (packs == null || packs.Count == 0)
            {
                throw new InvalidOperationException("Invalid 'packs' argument.");
            }
            IList<IPackMetadata> packMetadatas = MakePacksMetadatas(packs);
            SavePacksMetadatas(packMetadatas);
            return packMetadatas;
        }

        public IPackMetadata LoadPackMetadata(string packsId)
        {
            if (packsId == null)
            {
                throw new ArgumentNullException();
            }
            return packMetadataStorage.Load(packsId);
        }

        /// <summary>
        /// The result follows the order of the ids, skips any id whose load returns null, and so
        /// can be shorter than the input: three ids with one unknown give two records.
        /// </summary>
        public IList<IPackMetadata> LoadPackMetadatas(IList<string> packsIds)
        {
            if (packsIds == null || packsIds.Count == 0)
            {
                throw new InvalidOperationException("Invalid 'packsIds' argument.");
            }
            IList<IPackMetadata> packMetadatas = new List<IPackMetadata>();
            foreach (string packsId in packsIds)
            {
                IPackMetadata packMetadata = packMetadataStorage.Load(packsId);
                if (packMetadata != null)
                {
                    packMetadatas.Add(packMetadata);
                }
            }
            return packMetadatas;
        }

        public void Save(IPackMetadata packMetadata)
        {
            if (packMetadata == null)
            {
                throw new ArgumentNullException();
            }
            // Wraps the single record in a list so it shares the null-skipping save loop used by
            // AddPacks.
            SavePacksMetadatas(new List<IPackMetadata>{packMetadata});
        }

        /// <summary>
        /// Copies the identifying and layout fields from each pack, so the output has one record
        /// per pack, in the same order.
        /// </summary>
        private IList<IPackMetadata> MakePacksMetadatas(IList<IPack> packs)
        {
            IList<IPackMetadata> packMetadatas = new List<IPackMetadata>(packs.Count);
            foreach (IPack pack in packs)
            {
                PackMetadata packMetadata = new PackMetadata
                {
                    PackId = pack.PackId,
                    Number = pack.Number,                    
                    Title = pack.Title,
                    Size = pack.Size,
                    Difficulty = pack.Difficulty,
                    Shape = pack.Shape,
                    Offset = pack.Offset,
                    PuzzleMetadatas = MakeDefaultPuzzleMetadatas(pack.CrosswordPuzzles)
                };
                packMetadatas.Add(packMetadata);
            }
            return packMetadatas;
        }
        
        /// <summary>
        /// Only id, number, title and author are set, so every other field of a new puzzle record
        /// starts at its type's default. The puzzle list must be non-null, because its Count is
        /// read first.
        /// </summary>
        private IList<ICrosswordPuzzleMetadata> MakeDefaultPuzzleMetadatas(IList<ICrosswordPuzzle> puzzles)
        {
            List<ICrosswordPuzzleMetadata> puzzleMetadatas = new List<ICrosswordPuzzleMetadata>(puzzles.Count);
            foreach (ICrosswordPuzzle puzzle in puzzles)
            {
                CrosswordPuzzleMetadata puzzleMetadata = new CrosswordPuzzleMetadata
                {
                    PuzzleId = puzzle.PuzzleId,
                    PuzzleNumber = puzzle.Number,
                    Title = puzzle.Title,
                    Author = puzzle.Author
                };
                puzzleMetadatas.Add(puzzleMetadata);
            }
            return puzzleMetadatas;
        }

        /// <summary>
        /// Null entries are skipped rather than passed to storage.
        /// </summary>
        private void SavePacksMetadatas(IList<IPackMetadata> packMetadatas)
        {
            foreach (IPackMetadata packMetadata in packMetadatas)
            {
                if (packMetadata != null)
                {
                    packMetadataStorage.Save(packMetadata);
                }
            }
        }
    }
}
