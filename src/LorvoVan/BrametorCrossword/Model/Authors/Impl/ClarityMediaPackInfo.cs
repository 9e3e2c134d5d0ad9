/*
 * Author descriptor that claims any pack id containing its token. It reports every pack as easy,
 * square and 13x13, whatever the rest of the id says.
 */
using LorvoVan.CrosswordBase.Model.Authors.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.BrametorCrossword.Model.Authors.Impl
{
    public class ClarityMediaPackInfo : IPackAuthorInfo
    {
        public ClarityMediaPackInfo()
        {

        }

        public bool Matches(string packId)
        {
            // Null returns false before Contains is reached.
            return packId != null && packId.Contains("cmedia");
        }

        public string GetPackDifficulty(string packId)
        {
            return PackDifficultyConstants.Easy;
        }

        public string GetPackShape(string packId)
        {
            return "square";
        }

        public string GetPackSize(string packId)
        {
            return "13x13";
        }
    }
}
