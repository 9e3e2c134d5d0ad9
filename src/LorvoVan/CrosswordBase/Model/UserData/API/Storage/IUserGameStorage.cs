/*
 * Declares loading, saving and deleting user games, with load and delete keyed by user id and
 * puzzle id.
 */
namespace LorvoVan.CrosswordBase.Model.UserData.API.Storage
{
    public interface IUserGameStorage
    {
        IUserGame LoadUserGame(string userID, string puzzleId);
        void SaveUserGame (IUserGame userGame);
        void DeleteUserGame (string userID, string puzzleID);
    }
}
