/*
 * Declares a settable product link and a settable flag marking the pack as new.
 */
using Brametor.Common.Purchasing.API;

namespace LorvoVan.CrosswordBase.Model.Packs.API
{
    public interface IPackExtra
    {
        IProduct Product { get; set; }
        bool IsNew { get; set; }
    }
}
