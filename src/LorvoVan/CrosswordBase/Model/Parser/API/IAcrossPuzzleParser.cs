/*
 * Parse takes no argument, so the input must already be held by the implementing object.
 */
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Model.Parser.API
{
    public interface IAcrossPuzzleParser
    {
        IAcrossPuzzle Parse ();
    }
}
