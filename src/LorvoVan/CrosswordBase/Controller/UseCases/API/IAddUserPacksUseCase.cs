/*
 * Declares one operation: adding pack ids to the local user.
 */
using System.Collections.Generic;

namespace LorvoVan.CrosswordBase.Controller.UseCases.API
{
    public interface IAddUserPacksUseCase 
    {
        void AddPacksIdsToLocalUser(IList<string> packsIds);
    }
}
