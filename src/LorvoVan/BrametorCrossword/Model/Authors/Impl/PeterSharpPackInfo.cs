/*
 * Author descriptor that claims two kinds of pack id. One kind is six old ids in a different
 * naming scheme, matched exactly; the other is any id containing the new token. All such packs are
 * hard, square and 13x13. Static helpers tell whether an id is one of the six old ones and build a
 * volume title for it. The volume comes from the id's place in that fixed order, from 1 to 6.
 */
using System;
using LorvoVan.CrosswordBase.Model.Authors.API;
using LorvoVan.CrosswordBase.Model.Packs.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.BrametorCrossword.Model.Authors.Impl
{
    public class PeterSharpPackInfo : IPackAuthorInfo
    {
        public PeterSharpPackInfo()
        {
                
        }

        public bool Matches(string packId)
        {
            // Null is rejected first. The old ids are then compared whole, and any other id passes
            // if it contains the token.
            return packId != null && (IsOldPeterSharpPack(packId) || packId.Contains("tblake"));
        }

        public string GetPackDifficulty(string packId)
        {
            return PackDifficultyConstants.Hard;
        }

        public string GetPackShape(string packId)
        {
            return "square";
        }

        public string GetPackSize(string packId)
        {
            return "13x13";
        }

        /// <summary>
        /// Static, so callers can test an id without an instance. It returns false for null and for
        /// any id outside the six.
        /// </summary>
        public static bool IsOldPeterSharpPack(string packId)
        {
            return string.Equals(packId, "mobi.lorvovan.crossword.en.free.us.starterpack")
                || string.Equals(packId, "mobi.lorvovan.crossword.en.iap.1.us.pack1")
                || string.Equals(packId, "mobi.lorvovan.crossword.en.iap.2.us.pack2")
                || string.Equals(packId, "mobi.lorvovan.crossword.en.iap.3.us.pack3")
                || string.Equals(packId, "mobi.lorvovan.crossword.en.iap.4.us.pack4")
                || string.Equals(packId, "mobi.lorvovan.crossword.en.iap.5.us.pack5");
        }

        public static string GetPeterSharpNewPackTitle(string packId)
        {
            // Mapping follows list order: the starter pack is volume 1, the pack1 id is volume 2,
            // and so on up to pack5 as volume 6.
            int volume = 0;
            if(string.Equals(packId, "mobi.lorvovan.crossword.en.free.us.starterpack")) {
                volume = 1;
            } else if(string.Equals(packId, "mobi.lorvovan.crossword.en.iap.1.us.pack1")) {
                volume = 2;
            } else if(string.Equals(packId, "mobi.lorvovan.crossword.en.iap.2.us.pack2")) {
                volume = 3;
            } else if(string.Equals(packId, "mobi.lorvovan.crossword.en.iap.3.us.pack3")) {
                volume = 4;
            } else if(string.Equals(packId, "mobi.lorvovan.crossword.en.iap.4.us.pack4")) {
                volume = 5;
            } else if(string.Equals(packId, "mobi.lorvovan.crossword.en.iap.5.us.pack5")) {
                volume = 6;
            }
            // An id outside the six leaves volume at 0, so a title is still returned, ending in
            // volume 0.
            return $"T. Blake, Vol. {volume}";
        }
    }
}
