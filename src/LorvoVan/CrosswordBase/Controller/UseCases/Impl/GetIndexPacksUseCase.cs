/*
 * Reads pack metadata for packs that appear in the pack index, chosen either by a list of ids to
 * include or by a list of packs to leave out. Both forms walk the index entries in order and load
 * each match through the metadata loader. The result order therefore follows the index, not the
 * caller's list.
 */
using System.Collections.Generic;
using System.Linq;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Controller.Index.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Controller.UseCases.Impl
{
    public class GetIndexPacksUseCase : API.IGetIndexPacksUseCase
    {
        private readonly IPackIndexManager packIndexManager;
        private readonly IPackMetadataLoader packMetadataLoader;

        public GetIndexPacksUseCase(IPackIndexManager packIndexManager, IPackMetadataLoader packMetadataLoader)
        {
            this.packIndexManager = packIndexManager;
            this.packMetadataLoader = packMetadataLoader;
        }

        /// <summary>
        /// Returns null when the id is not in the index, because the filtered list is then empty.
        /// </summary>
        public IPackMetadata GetPack(string packId)
        {
            return GetPacks(new List<string> { packId }).FirstOrDefault();
        }

        /// <summary>
        /// Ids missing from the index are dropped, and a repeated input id gives one result per
        /// matching index entry. With index [p1,p2,p3] and ids [p3,p1,p9], the result is [p1,p3].
        /// Loaded records are added as returned, without the null check UserPacks applies.
        /// </summary>
        public IList<IPackMetadata> GetPacks(IList<string> packIds)
        {
            List<IPackMetadata> packMetadatas = new List<IPackMetadata>();
            foreach (var packInfo in packIndexManager.Index.Packs)
            {
                string packId = packInfo.PackId;
                if (packIds.Contains(packId))
                {
                    IPackMetadata packMetadata = packMetadataLoader.LoadPackMetadata(packId);
                    packMetadatas.Add(packMetadata);
                }
            }
            return packMetadatas;
        }

        /// <summary>
        /// Exclusion compares only PackId values, so any record with a matching id excludes that
        /// index entry, even if it is a different object.
        /// </summary>
        public IList<IPackMetadata> GetPacks(IList<IPackMetadata> exclude = null)
        {
            if (exclude == null)
            {
                exclude = new List<IPackMetadata>();
            }
            // The ids are collected once up front, so each index entry needs only a list lookup.
            var excludedIds = exclude.Select(pm => pm.PackId).ToList();
            List<IPackMetadata> packMetadatas = new List<IPackMetadata>();
            foreach (var packInfo in packIndexManager.Index.Packs)
            {
                string packId = packInfo.PackId;
                if (!excludedIds.Contains(packId))
                {
                    IPackMetadata packMetadata = packMetadataLoader.LoadPackMetadata(packId);
                    packMetadatas.Add(packMetadata);
                }
            }
            return packMetadatas;
        }
    }
}
