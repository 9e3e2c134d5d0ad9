/*
 * Declares a settable score on a game; IUserGame combines it with ITimedGame.
 */
namespace LorvoVan.CrosswordBase.Model.UserData.API
{
    public interface IScorableGame
    {
        int Score { get; set; }
    }
}
