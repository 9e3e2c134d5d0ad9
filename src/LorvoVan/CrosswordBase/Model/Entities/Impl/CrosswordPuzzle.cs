/*
 * A puzzle as stored in a pack: id, number, title, author and a raw contents string, with value
 * equality over most of them.
 */
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Model.Entities.Impl
{
    public class CrosswordPuzzle : ICrosswordPuzzle
    {
        public CrosswordPuzzle() 
        { 
        }

        #region ICrosswordPuzzle implementation

        public string PuzzleId { get; set; }

        public int Number { get; set; }

        public string Title { get; set; }

        public string Author { get; set; }

        public string Contents { get; set; }

        #endregion

        public override string ToString()
        {
            return string.Format("[CrosswordPuzzle: PuzzleId={0}, Number={1}, Title={2}, Author={3}, Contents={4}]", PuzzleId, Number, Title, Author, Contents);
        }

        public bool Equals(ICrosswordPuzzle puzzle)
        {
            if (ReferenceEquals(puzzle, null))
            {
                return false;
            }

            // Author is left out, so a puzzle whose author JsonPack filled in from its pack still
            // equals the same puzzle without it.
            return Equals(PuzzleId, puzzle.PuzzleId) && 
                Equals(Number, puzzle.Number) && 
                Equals(Title, puzzle.Title) && 
                Equals(Contents, puzzle.Contents);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ICrosswordPuzzle);
        }
            
        public override int GetHashCode()
        {
            // Hashing PuzzleId alone agrees with Equals, which requires equal ids.
            return PuzzleId.GetHashCode();
        }
    }
}
