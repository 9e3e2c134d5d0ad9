/*
 * A white grid cell in the user's data that holds the entered letter and whether it was revealed;
 * revealed is false when the caller does not pass it.
 */
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.UserData.API.Cells;

namespace LorvoVan.CrosswordBase.Model.UserData.Impl.Cells
{
    public class UserWhiteSquareCell : UserCell, IUserWhiteSquareCell
    {
        public UserWhiteSquareCell(char letter, bool revealed = false)
        {
            Letter = letter;
            Revealed = revealed;
        }

        public char Letter { get; set; }
        public bool Revealed { get; set; }
    }
}
