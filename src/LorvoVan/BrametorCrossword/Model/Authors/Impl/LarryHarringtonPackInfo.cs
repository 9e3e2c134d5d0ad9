/*
 * Author descriptor that claims pack ids containing its token. It sets difficulty from two
 * exact-id lists: packs 7 to 11 are medium, packs 2 and 3 are hard, and every other id is easy.
 * Shape and size are always square and 15x15.
 */
using LorvoVan.CrosswordBase.Model.Authors.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.BrametorCrossword.Model.Authors.Impl
{
    public class LarryHarringtonPackInfo : IPackAuthorInfo
    {
        public LarryHarringtonPackInfo()
        {

        }

        public bool Matches(string packId)
        {
            return packId != null && packId.Contains("danielhart");
        }

        public string GetPackDifficulty(string packId)
        {
            // Whole-id equality keeps similar numbers apart. The id ending pack1 matches none of
            // these entries and is easy, while the one ending pack10 is medium.
            bool isMediumLarryHarringtonPack = string.Equals(packId, "mobi.lorvovan.crossword.en.us.danielhart.pack7") ||
                                               string.Equals(packId, "mobi.lorvovan.crossword.en.us.danielhart.pack8") ||
                                               string.Equals(packId, "mobi.lorvovan.crossword.en.us.danielhart.pack9") ||
                                               string.Equals(packId, "mobi.lorvovan.crossword.en.us.danielhart.pack10") ||
                                               string.Equals(packId, "mobi.lorvovan.crossword.en.us.danielhart.pack11");

            bool isHardLarryHarringtonPack = string.Equals(packId, "mobi.lorvovan.crossword.en.us.danielhart.pack2") ||
                                             string.Equals(packId, "mobi.lorvovan.crossword.en.us.danielhart.pack3");

            // Medium is tested before hard. The lists share no id, so swapping the order would not
            // change any result.
            if (isMediumLarryHarringtonPack) 
            {
                return PackDifficultyConstants.Medium;
            } 
            else if (isHardLarryHarringtonPack)
            {
                return PackDifficultyConstants.Hard;
            }

            // Reached for pack1, packs 4 to 6, pack12 and up, unknown ids and null.
            return PackDifficultyConstants.Easy;
        }

        public string GetPackShape(string packId)
        {
            return "square";
        }

        public string GetPackSize(string packId)
        {
            return "15x15";
        }
    }
}
