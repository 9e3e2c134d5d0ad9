/*
 * This is the Hashtable half of turning a puzzle into JSON text, used inside
 * CrosswordPuzzleJSONSerializer; both directions use the same key constants and build a new
 * CrosswordPuzzle on read.
 */
using System.Collections;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Entities.Impl;
using LorvoVan.CrosswordBase.Storage.Serialization.API;

namespace LorvoVan.CrosswordBase.Storage.Serialization.Impl
{
    /// <summary>
    /// A puzzle as a Hashtable of its id, number, title, author and contents.
    /// </summary>
    public class CrosswordPuzzleSerializer : ICrosswordPuzzleSerializer
    {
        /// <summary>
        /// The id, number, title and author key names match the metadata serializer's, but the two
        /// tables are stored separately.
        /// </summary>
        private const string JSONFieldPuzzleId = "id";
        private const string JSONFieldNumber = "number";
        private const string JSONFieldTitle = "title";
        private const string JSONFieldAuthor = "author";
        private const string JSONFieldContents = "contents";

        public Hashtable Serialize(ICrosswordPuzzle puzzle)
        {
            var hashtable = new Hashtable();
            hashtable[JSONFieldPuzzleId] = puzzle.PuzzleId;
            hashtable[JSONFieldNumber] = puzzle.Number;
            hashtable[JSONFieldTitle] = puzzle.Title;
            hashtable[JSONFieldAuthor] = puzzle.Author;
            // Contents is stored as a single string and is not parsed into cells here.
            hashtable[JSONFieldContents] = puzzle.Contents;
            return hashtable;
        }

        public ICrosswordPuzzle Deserialize(Hashtable serializedPuzzle)
        {
            var puzzle = new CrosswordPuzzle();
            puzzle.PuzzleId = (string)serializedPuzzle[JSONFieldPuzzleId];
            // Number must decode as a boxed int; a missing key makes the cast throw.
            puzzle.Number = (int)serializedPuzzle[JSONFieldNumber];
            puzzle.Title = (string)serializedPuzzle[JSONFieldTitle];
            puzzle.Author = (string)serializedPuzzle[JSONFieldAuthor];
            puzzle.Contents = (string)serializedPuzzle[JSONFieldContents];
            return puzzle;
        }
    }
}
