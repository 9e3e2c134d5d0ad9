/*
 * Declares adding and checking stored product ids, plus the full list of them.
 */
using System.Collections.Generic;

namespace LorvoVan.CrosswordBase.Purchasing.API
{
    public interface IUserProductStorage
    {
        void AddProduct(string productId);
        bool Contains(string productId);
        IList<string> ProductsIds { get; }
    }
}
