/*
 * Stores crossword puzzles as JSON text files, one per puzzle id, under Raw/Puzzles/ with a .txt
 * extension. Load and Save both turn the id into a path through the text file manager and use a
 * JSON serializer built on CrosswordPuzzleSerializer. Load returns null when the file text is null
 * or empty.
 */
using System;
using System.Collections.Generic;
using Brametor.Common.Persistence.API;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Storage.API;
using LorvoVan.CrosswordBase.Storage.Serialization.Impl;

namespace LorvoVan.CrosswordBase.Storage.Impl
{
    public class CrosswordPuzzleStorage : ICrosswordPuzzleStorage
    {
        #region Fields

        private readonly ITextFileManager textFileManager;

        private readonly CrosswordPuzzleJSONSerializer puzzleJSONSerializer;

        #endregion

        #region Construction

        public CrosswordPuzzleStorage(ITextFileManager textFileManager)
        {
            // Null is rejected at construction because every load and save goes through this
            // manager.
            if(textFileManager == null)
            {
                throw new ArgumentNullException("textFileManager");
            }

            this.textFileManager = textFileManager;

            this.puzzleJSONSerializer = new CrosswordPuzzleJSONSerializer(new CrosswordPuzzleSerializer());
        }

        #endregion

        #region ICrosswordPuzzleStorage implementation

        public ICrosswordPuzzle Load(string puzzleId)
        {
            string puzzlesFilepath = GetPuzzlesFilepath(puzzleId);
            ICrosswordPuzzle loadedCrosswordPuzzle = null;
            string loadedCrosswordPuzzleJSONString = this.textFileManager.ReadStringFromFile(puzzlesFilepath);

            // Null or empty file text yields null rather than an exception, so callers get null
            // for a puzzle with no stored text.
            if (!string.IsNullOrEmpty(loadedCrosswordPuzzleJSONString))
            {
                loadedCrosswordPuzzle = puzzleJSONSerializer.Deserialize(loadedCrosswordPuzzleJSONString);
            }

            return loadedCrosswordPuzzle;
        }

        public void Save(ICrosswordPuzzle puzzle)
        {
            string puzzlesFilepath = GetPuzzlesFilepath(puzzle.PuzzleId);
            string puzzleJSONString = this.puzzleJSONSerializer.Serialize(puzzle);

            this.textFileManager.WriteStringToFile(puzzleJSONString, puzzlesFilepath);
        }

		public void Save(IList<ICrosswordPuzzle> puzzles)
		{
			// Saves one puzzle at a time; an exception from one puzzle stops the loop, leaving the
			// earlier ones written.
			foreach (var puzzle in puzzles)
			{
				Save(puzzle);
			}
		}

        #endregion

        #region Private methods

        private string GetPuzzlesFilepath(string puzzleId)
        {
            const string puzzlesFolderPath = "Raw/Puzzles/";
            // Example: id "p1" becomes "Raw/Puzzles/p1.txt", which is then passed to MakeFilepath.
            string puzzleFilename = puzzleId + ".txt";
            string puzzlesFilepath = puzzlesFolderPath + puzzleFilename;
            return textFileManager.MakeFilepath(puzzlesFilepath);
        }

        #endregion
	}
}
