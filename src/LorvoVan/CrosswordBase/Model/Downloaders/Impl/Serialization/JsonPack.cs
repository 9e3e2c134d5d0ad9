/*
 * Serializable mirror of one pack's JSON; ToAPI builds the Pack model and adds one converted
 * puzzle per entry in puzzles.
 */
using LorvoVan.CrosswordBase.Model.Packs.API;
using LorvoVan.CrosswordBase.Model.Packs.Impl;

namespace LorvoVan.CrosswordBase.Model.Downloaders.Impl.Serialization
{
    [System.Serializable]
    public class JsonPack
    {
        public string id;
        public string title;
        public string author;
        public int number;
        public string size;
        public string difficulty;
        public string shape;
        public int offset;
        public JsonCrosswordPuzzle[] puzzles;

        public JsonPack()
        {
        }

        public IPack ToAPI()
        {
            // Empty or null difficulty and shape both become null on the Pack, so readers need
            // only a null check.
            var pack = new Pack(id)
            {
                Number = number,
                Title = title,
                Size = size,
                Offset = offset,
                Difficulty = string.IsNullOrEmpty(difficulty) ? null : difficulty,
                Shape = string.IsNullOrEmpty(shape) ? null : shape
            };

            // With no puzzles array nothing is added and CrosswordCount is left as the Pack
            // constructor set it.
            if (puzzles != null)
            {
                foreach (var jsonPuzzle in puzzles)
                {
                    var puzzle = jsonPuzzle.ToAPI();
                    // The pack-level author is used only as a fallback for puzzles whose own
                    // author is null or empty.
                    if (string.IsNullOrEmpty(puzzle.Author))
                    {
                        puzzle.Author = author;
                    }
                    pack.CrosswordPuzzles.Add(puzzle);
                }
                pack.CrosswordCount = pack.CrosswordPuzzles.Count;
            }

            return pack;
        }
    }
}
