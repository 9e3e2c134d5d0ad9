/*
 * Serializable field holder for one puzzle in pack JSON, turned into a CrosswordPuzzle by ToAPI.
 */
using System;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Entities.Impl;

namespace LorvoVan.CrosswordBase.Model.Downloaders.Impl.Serialization
{
    [Serializable]
    public class JsonCrosswordPuzzle
    {
        public string id;
        public string title;
        public string author;
        public string contents;
        public int number;

        public JsonCrosswordPuzzle()
        {
        }

        /// <summary>
        /// Copies the fields one to one, with id becoming PuzzleId; an empty author stays empty for
        /// JsonPack to replace.
        /// </summary>
        public ICrosswordPuzzle ToAPI()
        {
            return new CrosswordPuzzle
            {
                PuzzleId = id,
                Title = title,
                Author = author,
                Contents = contents,
                Number = number
            };
        }
    }
}
