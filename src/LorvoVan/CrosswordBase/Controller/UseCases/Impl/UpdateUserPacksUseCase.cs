/*
 * Both change handlers rebuild the same list from scratch: every pack in the current index whose
 * product id is null or among the current user's product ids. The whole list goes to the add-packs
 * use case each time, so packs the user already has are passed again.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Controller.Index.API;
using LorvoVan.CrosswordBase.Controller.UseCases.API;

namespace LorvoVan.CrosswordBase.Controller.UseCases.Impl
{
    /// <summary>
    /// Gives the local user every indexed pack that is free (no product id) or whose product the
    /// user owns, whenever the index or the user's products change.
    /// </summary>
    public class UpdateUserPacksUseCase : IUpdateUserPacksUseCase
    {
        private readonly ILocalUserManager localUserManager;
        private readonly IPackIndexManager packIndexManager;
        private readonly IAddUserPacksUseCase addUserPacksUseCase;

        public UpdateUserPacksUseCase(ILocalUserManager localUserManager, IPackIndexManager packIndexManager, IAddUserPacksUseCase addUserPacksUseCase)
        {
            this.localUserManager = localUserManager;
            this.packIndexManager = packIndexManager;
            this.addUserPacksUseCase = addUserPacksUseCase;
        }

        public void HandleUserProductsChanged()
        {
            AddAvailablePacks();
        }

        public void HandlePackIndexChanged()
        {
            AddAvailablePacks();
        }

        private void AddAvailablePacks()
        {
            // Read on every call, so products gained since the last call are taken into account.
            var productsIds = localUserManager.CurrentUser.ProductsIds;
            var packsIds = new List<string>();
            foreach (var packInfo in packIndexManager.Index.Packs)
            {
                // A null product id means the pack is free; a pack whose product the user lacks is
                // simply not listed.
                if (packInfo.ProductId == null || productsIds.Contains(packInfo.ProductId))
                    packsIds.Add(packInfo.PackId);
            }
            addUserPacksUseCase.AddPacksIdsToLocalUser(packsIds);
        }
    }
}
