/*
 * A shaded grid cell in the user's data that adds nothing to UserCell beyond implementing
 * IUserShadedSquareCell.
 */
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.UserData.API.Cells;

namespace LorvoVan.CrosswordBase.Model.UserData.Impl.Cells
{
    public class UserShadedSquareCell : UserCell, IUserShadedSquareCell
    {
        public UserShadedSquareCell()
        {
        }
    }
}
