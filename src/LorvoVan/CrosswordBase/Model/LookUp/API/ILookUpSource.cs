/*
 * Declares a look-up source that builds a query URL string from the clue and pattern.
 */
namespace LorvoVan.CrosswordBase.Model.LookUp.API
{
    public interface ILookUpSource
    {
        string Id { get;  }
        string DisplayName { get; }
        string GetQueryURL (ILookUpParams lookUpParams);
    }
}
