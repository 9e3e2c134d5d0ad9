/*
 * Maps one puzzle's metadata to a Hashtable under fixed keys and back, for PackMetadataSerializer
 * to place in a pack's puzzles list. Both directions share the same constants, so a value written
 * is read back under the same key. Deserialize always builds a new CrosswordPuzzleMetadata.
 */
using System.Collections;
using LorvoVan.CrosswordBase.Model.Metadata.API;
using LorvoVan.CrosswordBase.Model.Metadata.Impl;
using LorvoVan.CrosswordBase.Storage.Serialization.API;

namespace LorvoVan.CrosswordBase.Storage.Serialization.Impl
{
    /// <summary>
    /// A puzzle's progress and results as a Hashtable.
    /// </summary>
    public class CrosswordPuzzleMetadataSerializer : ICrosswordPuzzleMetadataSerializer
    {
        /// <summary>
        /// These keys are the stored format; changing one makes saved files lose that field.
        /// </summary>
        private const string JSONFieldPuzzleId = "id";
        private const string JSONFieldPuzzleNumber = "number";
        private const string JSONFieldTitle = "title";
        private const string JSONFieldAuthor = "author";
        private const string JSONFieldLocked = "locked";
        private const string JSONFieldCompleteCount = "complete_count";
        private const string JSONFieldCompleted = "completed";
        private const string JSONFieldScore = "score";
        private const string JSONFieldTotalTimeMs = "total_time_ms";
        private const string JSONFieldFillProgress = "fill_progress";

        /// <summary>
        /// All ten fields are written, including null strings, so a round trip keeps every one.
        /// </summary>
        public Hashtable Serialize(ICrosswordPuzzleMetadata puzzleMetadata)
        {
            var hashtable = new Hashtable();
            hashtable[JSONFieldPuzzleId] = puzzleMetadata.PuzzleId;
            hashtable[JSONFieldPuzzleNumber] = puzzleMetadata.PuzzleNumber;
            hashtable[JSONFieldTitle] = puzzleMetadata.Title;
            hashtable[JSONFieldAuthor] = puzzleMetadata.Author;
            hashtable[JSONFieldLocked] = puzzleMetadata.Locked;
            hashtable[JSONFieldCompleteCount] = puzzleMetadata.CompleteCount;
            hashtable[JSONFieldCompleted] = puzzleMetadata.Completed;
            hashtable[JSONFieldScore] = puzzleMetadata.Score;
            hashtable[JSONFieldTotalTimeMs] = puzzleMetadata.TotalTimeMs;
            hashtable[JSONFieldFillProgress] = puzzleMetadata.FillProgress;
            return hashtable;
        }

        /// <summary>
        /// Unlike the pack's Offset, no field here has a default: each int and bool key must be
        /// present and hold that exact boxed type, or the cast throws.
        /// </summary>
        public ICrosswordPuzzleMetadata Deserialize(Hashtable serializedPuzzleMetadata)
        {
            var puzzleMetadata = new CrosswordPuzzleMetadata();
            // A missing string key reads as null.
            puzzleMetadata.PuzzleId = (string)serializedPuzzleMetadata[JSONFieldPuzzleId];
            puzzleMetadata.PuzzleNumber = (int)serializedPuzzleMetadata[JSONFieldPuzzleNumber];
            puzzleMetadata.Title = (string)serializedPuzzleMetadata[JSONFieldTitle];
            puzzleMetadata.Author = (string)serializedPuzzleMetadata[JSONFieldAuthor];
            puzzleMetadata.Locked = (bool)serializedPuzzleMetadata[JSONFieldLocked];
            puzzleMetadata.CompleteCount = (int)serializedPuzzleMetadata[JSONFieldCompleteCount];
            puzzleMetadata.Completed = (bool)serializedPuzzleMetadata[JSONFieldCompleted];
            puzzleMetadata.Score = (int)serializedPuzzleMetadata[JSONFieldScore];
            // Read as an int, so the largest time it can hold is 2,147,483,647.
            puzzleMetadata.TotalTimeMs = (int)serializedPuzzleMetadata[JSONFieldTotalTimeMs];
            puzzleMetadata.FillProgress = (int)serializedPuzzleMetadata[JSONFieldFillProgress];
            return puzzleMetadata;
        }
    }
}
