/*
 * Declares the clue text and pattern string that a look-up source receives.
 */
namespace LorvoVan.CrosswordBase.Model.LookUp.API
{
    public interface ILookUpParams
    {
        string Clue { get; }
        string Pattern { get; }
    }
}
