/*
 * Author descriptor that claims any pack id containing its token. It reports every pack as hard,
 * square and 15x15 and ignores the id beyond that match.
 */
using LorvoVan.CrosswordBase.Model.Authors.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.BrametorCrossword.Model.Authors.Impl
{
    public class BrendanEmmettQuigleyPackInfo : IPackAuthorInfo
    {
        public BrendanEmmettQuigleyPackInfo()
        {

        }

        public bool Matches(string packId)
        {
            // Null returns false before Contains is reached.
            return packId != null && packId.Contains("samuelreed");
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
            return "15x15";
        }
    }
}
