/*
 * Declares a running total score and a method that reports a signed int change.
 */
namespace LorvoVan.CrosswordBase.Controller.Managers.API
{
    public interface IUserScoreManager
    {
        int TotalScore { get; }

        void NotifyScoreChange (int amount);
    }
}
