/*
 * Declares a settable running total score for a user.
 */
namespace LorvoVan.CrosswordBase.Model.API
{
    public interface IScorableUser
    {
        int TotalScore { get; set; }
    }
}
