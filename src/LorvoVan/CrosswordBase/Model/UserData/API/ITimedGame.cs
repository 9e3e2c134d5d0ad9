/*
 * Declares a settable time in milliseconds; IUserGame combines it with IScorableGame.
 */
namespace LorvoVan.CrosswordBase.Model.UserData.API
{
    public interface ITimedGame
    {
        int TotalMilliseconds { get; set; }
    }
}
