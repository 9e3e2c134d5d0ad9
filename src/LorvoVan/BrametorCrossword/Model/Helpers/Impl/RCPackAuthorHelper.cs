/*
 * Maps a pack id to the author info object that recognizes it, by asking a fixed list of nine
 * author info objects in order. A single instance is created lazily and shared through Instance.
 * The Is*Pack methods each run the same lookup and test the concrete type of the result.
 */
using System.Collections.Generic;
using System.Linq;
using LorvoVan.CrosswordBase.Model.Authors.API;
using LorvoVan.CrosswordBase.Model.Helpers.API;
using LorvoVan.BrametorCrossword.Model.Authors.Impl;

namespace LorvoVan.BrametorCrossword.Model.Helpers.Impl
{
    public class RCPackAuthorHelper : IPackAuthorHelper
    {
        private static RCPackAuthorHelper _instance;

        public static RCPackAuthorHelper Instance
        {
            get
            {
                // The instance is created on the first read of Instance, and that same object is
                // returned on every later read.
                if (_instance == null)
                {
                    _instance = new RCPackAuthorHelper();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The list order sets match priority: the lookup returns the first entry whose Matches
        /// accepts the id, so if two entries would both accept an id, the earlier one wins.
        /// </summary>
        private readonly IList<IPackAuthorInfo> packAuthorInfos;

        private RCPackAuthorHelper()
        {
            packAuthorInfos = new List<IPackAuthorInfo>
            {
                new MylesMellorPackInfo(),
                new ClarityMediaPackInfo(),
                new PeterSharpPackInfo(),
                new MaxShererPackInfo(),
                new AndrewRiesPackInfo(),
                new PatriciaWellsPackInfo(),
                new LarryHarringtonPackInfo(),
                new FrankVirziPackInfo(),
                new BrendanEmmettQuigleyPackInfo(),
            };
        }

        public IPackAuthorInfo GetPackAuthorInfo(string packId)
        {
            // Returns null when no entry matches, which is why the migration code checks for null
            // before using the result.
            return packAuthorInfos.FirstOrDefault(pInfo => pInfo.Matches(packId));
        }

        public bool IsPeterSharpPack(string packId)
        {
            // An "is" test on null is false, so an id that matches no author gives false here and
            // in every sibling method.
            return GetPackAuthorInfo(packId) is PeterSharpPackInfo;
        }

        public bool IsClarityMediaPack(string packId)
        {
            return GetPackAuthorInfo(packId) is ClarityMediaPackInfo;
        }

        public bool IsMylesMellorPack(string packId)
        {
            return GetPackAuthorInfo(packId) is MylesMellorPackInfo;
        }

        public bool IsAndrewRiesPack(string packId)
        {
            return GetPackAuthorInfo(packId) is AndrewRiesPackInfo;
        }

        public bool IsMaxShererPack(string packId)
        {
            return GetPackAuthorInfo(packId) is MaxShererPackInfo;
        }

        public bool IsPatriciaWellsPack(string packId)
        {
            return GetPackAuthorInfo(packId) is PatriciaWellsPackInfo;
        }

        public bool IsLarryHarringtonPack(string packId)
        {
            return GetPackAuthorInfo(packId) is LarryHarringtonPackInfo;
        }

        public bool IsFrankVirziPack(string packId)
        {
            return GetPackAuthorInfo(packId) is FrankVirziPackInfo;
        }

        public bool IsBrendanEmmettQuigleyPack(string packId)
        {
            return GetPackAuthorInfo(packId) is BrendanEmmettQuigleyPackInfo;
        }
    }
}
