/*
 * Author descriptor that claims any pack id containing its token. It reports every pack as medium,
 * square and 15x15, whatever the rest of the id says.
 */
using LorvoVan.CrosswordBase.Model.Authors.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.BrametorCrossword.Model.Authors.Impl
{
    public class FrankVirziPackInfo : IPackAuthorInfo
    {
        public FrankVirziPackInfo()
        {

        }

        public bool Matches(string packId)
        {
            // Null returns false before Contains is reached.
            return packId != null && packId.Contains("chrislane");
        }

        public string GetPackDifficulty(string packId)
        {
            return PackDifficultyConstants.Medium;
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
