/*
 * Empty base class shared by the user cell types; it holds no state.
 */
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.UserData.API.Cells;

namespace LorvoVan.CrosswordBase.Model.UserData.Impl.Cells
{
    public class UserCell
    {
        public UserCell()
        {
        }
    }
}
