/*
 * Loads metadata for every pack id of the user given at construction. Each read of UserPacks loads
 * the records again and remembers the result, and LastUserPacks hands out a copy of that
 * remembered list without loading anything.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Model.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Controller.UseCases.Impl
{
    public class GetUserPacksUseCase : API.IGetUserPacksUseCase
    {
        private readonly ILocalUser currentUser;
        private readonly IPackMetadataLoader packMetadataLoader;
        private IList<IPackMetadata> _userPacks;

        /// <summary>
        /// The result follows the order of the user's ids, and ids whose load gives null are left
        /// out. Each call replaces the remembered list.
        /// </summary>
        public IList<IPackMetadata> UserPacks
        {
            get
            {
                var userPacksMetadata = new List<IPackMetadata>();
                foreach (string packId in currentUser.PackIds)
                {
                    var packMetadata = packMetadataLoader.LoadPackMetadata(packId);
                    if (packMetadata != null)
                    {
                        userPacksMetadata.Add(packMetadata);
                    }
                }
                _userPacks = userPacksMetadata;
                return userPacksMetadata;
            }
        }

        /// <summary>
        /// Returns a new list each time, so callers can change it without touching the remembered
        /// list. It is empty until UserPacks has been read at least once.
        /// </summary>
        public List<IPackMetadata> LastUserPacks
        {
            get
            {
                if (_userPacks != null)
                {
                    return new List<IPackMetadata>(_userPacks);
                }
                else
                {
                    return new List<IPackMetadata>();
                }
            }
        }

        public GetUserPacksUseCase(ILocalUser currentUser, IPackMetadataLoader packMetadataLoader)
        {
            this.currentUser = currentUser;
            this.packMetadataLoader = packMetadataLoader;
        }
    }
}
