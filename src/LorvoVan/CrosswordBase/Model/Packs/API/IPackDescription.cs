/*
 * Declares a pack's descriptive fields; PackSizeContants and PackShapeContants define string
 * constants for Size and Shape.
 */
namespace LorvoVan.CrosswordBase.Model.Packs.API
{
    public interface IPackDescription : IPackIdentification
    {
        int Number { get; }
        string Title { get; }
        int CrosswordCount { get; }
        string Size { get; }
        string Difficulty { get; }
        string Shape { get; }
        int Offset { get; }
    }
}
