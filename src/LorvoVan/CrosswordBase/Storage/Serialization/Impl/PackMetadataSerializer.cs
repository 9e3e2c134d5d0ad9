/*
 * Maps a pack's metadata to a Hashtable and back. The pack's own fields are written directly under
 * fixed keys, while each puzzle's metadata is passed to the injected puzzle serializer and stored
 * as one entry of an ArrayList under "puzzles". Deserialize mirrors this, creating a new
 * PackMetadata and rebuilding the puzzle list in the stored order. Offset and SortPosition are the
 * only pack fields that may be absent on read.
 */
using System.Collections;
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Metadata.API;
using LorvoVan.CrosswordBase.Model.Metadata.Impl;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using LorvoVan.CrosswordBase.Storage.Serialization.API;

namespace LorvoVan.CrosswordBase.Storage.Serialization.Impl
{
    /// <summary>
    /// A pack's stored state, with the progress of each of its puzzles, as a Hashtable.
    /// </summary>
    public class PackMetadataSerializer : IPackMetadataSerializer
    {
        /// <summary>
        /// These key names are the stored format that PackMetadataStorage writes to disk.
        /// </summary>
        private const string JSONFieldPackId = "id";
        private const string JSONFieldNumber = "number";
        private const string JSONFieldTitle = "title";
        private const string JSONFieldSize = "size";
        private const string JSONFieldOpened = "opened";
        private const string JSONFieldDifficulty = "difficulty";
        private const string JSONFieldShape = "shape";
        private const string JSONFieldOffset = "offset";
        private const string JSONFieldSortPosition = "sort_position";
        private const string JSONFieldCompleted = "completed";
        private const string JSONFieldFillProgress = "fill_progress";
        private const string JSONFieldPuzzles = "puzzles";

        /// <summary>
        /// Handles each puzzle entry, so the puzzle field format is defined there and not here.
        /// </summary>
        private readonly ICrosswordPuzzleMetadataSerializer puzzleMetadataSerializer;

        public PackMetadataSerializer(ICrosswordPuzzleMetadataSerializer puzzleMetadataSerializer)
        {
            this.puzzleMetadataSerializer = puzzleMetadataSerializer;
        }

        public Hashtable Serialize(IPackMetadata packMetadata)
        {
            var hashtable = new Hashtable();
            hashtable[JSONFieldPackId] = packMetadata.PackId;
            hashtable[JSONFieldNumber] = packMetadata.Number;
            hashtable[JSONFieldTitle] = packMetadata.Title;
            hashtable[JSONFieldSize] = packMetadata.Size;
            hashtable[JSONFieldOpened] = packMetadata.Opened;
            hashtable[JSONFieldDifficulty] = packMetadata.Difficulty;
            hashtable[JSONFieldShape] = packMetadata.Shape;
            hashtable[JSONFieldOffset] = packMetadata.Offset;
            hashtable[JSONFieldSortPosition] = packMetadata.SortPosition;
            hashtable[JSONFieldCompleted] = packMetadata.Completed;
            hashtable[JSONFieldFillProgress] = packMetadata.FillProgress;
            // When PuzzleMetadatas is null, the "puzzles" key is left out rather than written as
            // null.
            if (packMetadata.PuzzleMetadatas != null)
            {
                var puzzles = new ArrayList();
                foreach (var puzzleMetadata in packMetadata.PuzzleMetadatas)
                    puzzles.Add(puzzleMetadataSerializer.Serialize(puzzleMetadata));
                // Stores the list in the pack's own order; Deserialize reads it back in that same
                // order.
                hashtable[JSONFieldPuzzles] = puzzles;
            }
            return hashtable;
        }

        /// <summary>
        /// Each int and bool key other than Offset and SortPosition must be present with that exact
        /// boxed type, or its cast throws.
        /// </summary>
        public IPackMetadata Deserialize(Hashtable serializedPackMetadata)
        {
            var packMetadata = new PackMetadata();
            packMetadata.PackId = (string)serializedPackMetadata[JSONFieldPackId];
            packMetadata.Number = (int)serializedPackMetadata[JSONFieldNumber];
            packMetadata.Title = (string)serializedPackMetadata[JSONFieldTitle];
            packMetadata.Size = (string)serializedPackMetadata[JSONFieldSize];
            packMetadata.Opened = (bool)serializedPackMetadata[JSONFieldOpened];
            packMetadata.Difficulty = (string)serializedPackMetadata[JSONFieldDifficulty];
            packMetadata.Shape = (string)serializedPackMetadata[JSONFieldShape];
            // A missing key casts to a null int? and becomes 0; for example, a file with no
            // "offset" key loads with Offset 0.
            packMetadata.Offset = (int?)serializedPackMetadata[JSONFieldOffset] ?? 0;
            packMetadata.SortPosition = (int?)serializedPackMetadata[JSONFieldSortPosition] ?? 0;
            packMetadata.Completed = (bool)serializedPackMetadata[JSONFieldCompleted];
            packMetadata.FillProgress = (int)serializedPackMetadata[JSONFieldFillProgress];
            // A missing or non-array "puzzles" value skips this block and leaves PuzzleMetadatas
            // as PackMetadata sets it.
            var puzzles = serializedPackMetadata[JSONFieldPuzzles] as ArrayList;
            if (puzzles != null)
            {
                var puzzleMetadatas = new List<ICrosswordPuzzleMetadata>();
                // Every element must be a Hashtable, or the foreach cast throws.
                foreach (Hashtable puzzle in puzzles)
                    puzzleMetadatas.Add(puzzleMetadataSerializer.Deserialize(puzzle));
                // Set through the property, so the pack follows its puzzles' changes.
                packMetadata.PuzzleMetadatas = puzzleMetadatas;
            }
            return packMetadata;
        }
    }
}
