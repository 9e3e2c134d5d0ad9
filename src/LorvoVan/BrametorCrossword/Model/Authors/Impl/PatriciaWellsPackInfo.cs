/*
 * Author descriptor that claims pack ids containing its token. It uses a single exact-id list:
 * packs 1 to 4, 7 and 8 are medium. All other ids, including unknown ones, are hard. Shape and
 * size are always square and 15x15.
 */
using LorvoVan.CrosswordBase.Model.Authors.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.BrametorCrossword.Model.Authors.Impl
{
    public class PatriciaWellsPackInfo : IPackAuthorInfo
    {
        public PatriciaWellsPackInfo()
        {

        }

        public bool Matches(string packId)
        {
            // Null returns false before Contains is reached.
            return packId != null && packId.Contains("laurabrook");
        }

        public string GetPackDifficulty(string packId)
        {
            // These are exact full-id comparisons. Packs 5 and 6 sit between listed ids but are
            // absent, so they are hard.
            bool isMediumPatriciaWellsPack = string.Equals(packId, "mobi.lorvovan.crossword.en.us.laurabrook.pack1") ||
                                             string.Equals(packId, "mobi.lorvovan.crossword.en.us.laurabrook.pack2") ||
                                             string.Equals(packId, "mobi.lorvovan.crossword.en.us.laurabrook.pack3") ||
                                             string.Equals(packId, "mobi.lorvovan.crossword.en.us.laurabrook.pack4") ||
                                             string.Equals(packId, "mobi.lorvovan.crossword.en.us.laurabrook.pack7") ||
                                             string.Equals(packId, "mobi.lorvovan.crossword.en.us.laurabrook.pack8");

            // Hard is the fallback here rather than easy. A newly added id that is not in the list
            // is therefore reported as hard.
            return isMediumPatriciaWellsPack ? PackDifficultyConstants.Medium : PackDifficultyConstants.Hard;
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
