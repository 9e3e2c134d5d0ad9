/*
 * Holds one parsed puzzle: metadata, grid dimensions, the grid and the across and down entry
 * lists, all settable after construction.
 */
using System.Collections;
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Entities.Entries.API;

namespace LorvoVan.CrosswordBase.Model.Entities.Impl
{
    public class AcrossPuzzle : IAcrossPuzzle
    {
        public AcrossPuzzle(string id)
        {
            ID = id;
        }

        #region IAcrossPuzzle implementation

        public string ID { get; set; }

        public string Title { get; set; }

        public string Author { get; set; }

        public string Copyright { get; set; }

        public int NumberOfColumns { get; set; }

        public int NumberOfRows { get; set; }

        public IGrid Grid { get; set; }

        /// <summary>
        /// Both entry lists start null; the constructor sets only ID.
        /// </summary>
        public IList<IAcrossEntry> AcrossEntries { get; set; }

        public IList<IDownEntry> DownEntries { get; set; }

        public bool IsValid()
        {
            // Only the dimensions and grid are checked; null entry lists or a missing title still
            // count as valid.
            return NumberOfColumns > 0 && 
                NumberOfRows > 0 && 
                Grid != null;
        }

        #endregion

        public override bool Equals(object obj)
        {
            return Equals(obj as IAcrossPuzzle);
        }

        public bool Equals(IAcrossPuzzle puzzle)
        {
            if (ReferenceEquals(puzzle, null))
            {
                return false;
            }

            // Equality uses ID and Title only, and the hash uses Title alone, so equal puzzles
            // share a hash.
            return 
                Equals(ID, puzzle.ID) && 
                Equals(Title, puzzle.Title);
        }

        public override int GetHashCode()
        {
            return Title.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("[AcrossPuzzle: ID={0}, Title={1}, Author={2}, Copyright={3}, NumberOfColumns={4}, NumberOfRows={5}, Grid={6}, AcrossEntries={7}, DownEntries={8}]", ID, Title, Author, Copyright, NumberOfColumns, NumberOfRows, Grid, AcrossEntries, DownEntries);
        }
    }
}
