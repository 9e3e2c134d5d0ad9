/*
 * Declares loading a local user by id and saving a user back.
 */
using LorvoVan.CrosswordBase.Model.API;

namespace LorvoVan.CrosswordBase.Storage.API
{
    public interface ILocalUserStorage
    {
        ILocalUser Load (string localUserId);
        void Save (ILocalUser user);
    }
}
