/*
 * Declares a stored puzzle record with a read-only Contents string and a settable number, title
 * and author.
 */
namespace LorvoVan.CrosswordBase.Model.Entities.API
{
    public interface ICrosswordPuzzle
    {
        string PuzzleId { get; }
        int Number { get; set; }
        string Title { get; set; }
        string Author { get; set; }

        string Contents { get; }
    }
}
