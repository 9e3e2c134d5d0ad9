using System.Collections.Generic;

namespace LorvoVan.CrosswordBase.Controller.UseCases.API
{
    public interface IAddUserPacksUseCase 
    {
        void AddPacksIdsToLocalUser(IList<string> packsIds);
    }
}
