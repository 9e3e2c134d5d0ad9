/*
 * String constants for the two pack shapes, written as lowercase text.
 */
namespace LorvoVan.CrosswordBase.Model.Packs.Metadata.API
{
    public static class PackShapeContants
    {
        public const string Square = "square";
        public const string Diamond = "diamond";
    }
}
