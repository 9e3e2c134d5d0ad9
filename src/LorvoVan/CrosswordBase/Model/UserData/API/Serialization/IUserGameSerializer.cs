/*
 * Declares conversion of a user game to a string and back.
 */
namespace LorvoVan.CrosswordBase.Model.UserData.API.Serialization
{
    public interface IUserGameSerializer
    {
        string Serialize (IUserGame userGame);
        IUserGame Deserialize (string gameData);
    }
}
