/*
 * Numeric app identifiers starting at 1; IApplication and cross-promotion ads use them for their
 * AppNumber.
 */
namespace Brametor.Common.App
{
    public enum LorvoVanAppNumber
    {
        CasualMahjong = 1,
        KlondikeSolitaire = 2,
        BrametorMahjong = 3,
        FlipFish = 4,
        PalavrasCruzadas = 5,
        BrametorCrossword = 6,
        MahjongSolitaire = 7
    }
}
