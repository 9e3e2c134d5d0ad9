/*
 * Author descriptor that claims pack ids containing its token. One exact id, pack2, is the single
 * exception: it is medium with a 5x5 grid. Every other id is easy and 13x13, and all packs are
 * square.
 */
using LorvoVan.CrosswordBase.Model.Authors.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.BrametorCrossword.Model.Authors.Impl
{
    public class MaxShererPackInfo : IPackAuthorInfo
    {
        public MaxShererPackInfo()
        {

        }

        public bool Matches(string packId)
        {
            return packId != null && packId.Contains("eliotgray");
        }

        public string GetPackDifficulty(string packId)
        {
            // The same exact id drives both difficulty and size. If it changes here, it must
            // change in GetPackSize too.
            bool isMediumMaxShererPack = string.Equals(packId, "mobi.lorvovan.crossword.en.us.eliotgray.pack2");
            return isMediumMaxShererPack ? PackDifficultyConstants.Medium : PackDifficultyConstants.Easy;
        }

        public string GetPackShape(string packId)
        {
            return "square";
        }

        public string GetPackSize(string packId)
        {
            bool isMaxShererPack2 = string.Equals(packId, "mobi.lorvovan.crossword.en.us.eliotgray.pack2");
            // pack2 gives 5x5. Every other id, null included, gives 13x13.
            return isMaxShererPack2 ? "5x5" : "13x13";
        }
    }
}
