/*
 * Adds pack ids to the current user's list of owned packs and saves the user once after the whole
 * batch. The user is looked up again from the manager on every access instead of being kept.
 */
using System;
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Model.API;

namespace LorvoVan.CrosswordBase.Controller.UseCases.Impl
{
    public class AddUserPacksUseCase : Controller.UseCases.API.IAddUserPacksUseCase
    {
        private readonly ILocalUserManager localUserManager;

        private ILocalUser CurrentUser { get { return localUserManager.CurrentUser; } }

        public AddUserPacksUseCase(ILocalUserManager localUserManager)
        {
            this.localUserManager = localUserManager;
        }

        public void AddPacksIdsToLocalUser(IList<string> packsIds)
        {
            // An empty list does nothing and does not save. The list itself must not be null,
            // since Count is read at once.
            if (packsIds.Count > 0)
            {
                foreach (string packId in packsIds)
                {
                    // Skips null or empty ids and any id the user already has. Each add is visible
                    // to the next Contains, so repeats within one call are added once:
                    // ["a","a",""] with existing ["b"] gives ["b","a"].
                    if (!String.IsNullOrEmpty(packId) && !CurrentUser.PackIds.Contains(packId))
                    {
                        CurrentUser.PackIds.Add(packId);
                    }
                }
                localUserManager.Save();
            }
        }
    }
}
