/*
 * Declares a player's editable letter and revealed flag for one square, extending IUserCell.
 */
using LorvoVan.CrosswordBase.Model.UserData.API.Metadata;

namespace LorvoVan.CrosswordBase.Model.UserData.API.Cells
{
    public interface IUserWhiteSquareCell : IUserCell
    {
        char Letter { get;  set; } 
        bool Revealed { get; set; }
    }
}
