/*
 * Author descriptor that claims pack ids containing its token. It classifies packs by exact
 * full-id lists. Difficulty comes from three lists (easy, hard, very hard), with medium as the
 * fallback. Shape is diamond for four suffixed ids. Size comes from three more lists, with 15x15
 * as the fallback. Diamond packs carry a suffix in their id, so they appear in these lists under
 * that full id.
 */
using LorvoVan.CrosswordBase.Model.Authors.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.BrametorCrossword.Model.Authors.Impl
{
    public class MylesMellorPackInfo : IPackAuthorInfo
    {
        public MylesMellorPackInfo()
        {

        }

        public bool Matches(string packId)
        {
            // Null returns false before Contains is reached. A substring test, so any id holding
            // the token matches, even ids absent from every list below.
            return packId != null && packId.Contains("robinkeane");
        }

        public string GetPackDifficulty(string packId)
        {
            // Two diamond packs are listed here with their suffix. The id ending pack7.diamond2 is
            // easy, but a bare pack7 would not match it.
            bool isEasyMylesMellorPack = string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack1") ||
                                         string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack2") ||
                                         string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack4") ||
                                         string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack7.diamond2") ||
                                         string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack20") ||
                                         string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack27") ||
                                         string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack28") ||
                                         string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack29") ||
                                         string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack30.diamond4") ||
                                         string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack32") ||
                                         string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack33") ||
                                         string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack34") ||
                                         string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack35");

            // Hard covers pack8 and packs 11 to 15.
            bool isHardMylesMellorPack = string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack8") ||
                                         string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack11") ||
                                         string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack12") ||
                                         string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack13") ||
                                         string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack14") ||
                                         string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack15");

            // Very hard covers packs 17 to 19, packs 22 to 26 and pack31.
            bool isVeryHardMylesMellorPack = string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack17") ||
                                             string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack18") ||
                                             string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack19") ||
                                             string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack22") ||
                                             string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack23") ||
                                             string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack24") ||
                                             string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack25") ||
                                             string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack26") ||
                                             string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack31");

            // The lists share no id, so the order of these checks does not change any result.
            if (isEasyMylesMellorPack) {
                return PackDifficultyConstants.Easy;
            } 
            else if (isHardMylesMellorPack) {
                 return PackDifficultyConstants.Hard;
            } 
            else if (isVeryHardMylesMellorPack) {
                return PackDifficultyConstants.VeryHard;
            } 
            else {
                // The fallback covers every unlisted id. Examples are pack3, pack5, pack9, pack16,
                // pack21, the two unlisted diamond packs, pack36 and above, and null.
                return PackDifficultyConstants.Medium;
            }
        }

        public string GetPackShape(string packId)
        {
            // Only these four suffixed ids are diamond.
            bool isDiamondMylesMellorPack = string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack6.diamond1") ||
                                            string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack7.diamond2") ||
                                            string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack10.diamond3") ||
                                            string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack30.diamond4");

            // Anything else, null included, is square.
            return isDiamondMylesMellorPack ? "diamond" : "square";
        }

        public string GetPackSize(string packId)
        {
            // pack1 and pack5 are 13x13.
            bool is13x13MylesMellorPack = string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack1") ||
                                          string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack5");

            // Only pack4 is 7x7.
            bool is7x7MylesMellorPack = string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack4");

            // These are the same four ids as the diamond list in GetPackShape, so every diamond
            // pack is 9x9. A new diamond id needs adding to both lists.
            bool is9x9MylesMellorPack = string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack6.diamond1") ||
                                        string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack7.diamond2") ||
                                        string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack10.diamond3") ||
                                        string.Equals(packId, "mobi.lorvovan.crossword.en.us.robinkeane.pack30.diamond4");
            
            // The lists share no id, so the order of these checks does not change any result.
            if (is13x13MylesMellorPack) {
                return "13x13";
            } else if (is7x7MylesMellorPack) {
                return "7x7";
            } else if (is9x9MylesMellorPack) {
                return "9x9";
            } else {
                // Every other id, null included, gets 15x15.
                return "15x15";
            }
        }
    }
}
