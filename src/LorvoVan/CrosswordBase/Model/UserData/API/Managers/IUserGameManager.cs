/*
 * Declares loading, saving and deleting user games; unlike IUserGameStorage, loading takes the
 * parsed source puzzle rather than a puzzle id.
 */
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.UserData.API;

namespace LorvoVan.CrosswordBase.Model.UserData.API.Managers
{
    public interface IUserGameManager
    {
        IUserGame LoadUserGame(string userID, IAcrossPuzzle srcPuzzle);
        void SaveUserGame (IUserGame userGame);
        void DeleteUserGame (string userID, string puzzleID);
    }
}
