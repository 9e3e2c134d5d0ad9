/*
 * Declares a score split into raw and bonus points, plus a total.
 */
namespace LorvoVan.CrosswordBase.Controller.API.Score
{
    public interface ICrosswordGameScore
    {
        int RawPoints { get; }
        int BonusPoints { get; }
        int TotalPoints { get; }
    }
}
