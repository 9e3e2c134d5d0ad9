/*
 * Declares access to the current local user and a Save method, and inherits product-id storage
 * from IUserProductStorage.
 */
using LorvoVan.CrosswordBase.Model.API;
using LorvoVan.CrosswordBase.Purchasing.API;

namespace LorvoVan.CrosswordBase.Controller.API
{
    public interface ILocalUserManager : IUserProductStorage
    {
        ILocalUser CurrentUser { get; }
        void Save();
    }
}
