/*
 * Declares four parameterless events, for product changes, restores, purchases and availability
 * changes.
 */
using System;

namespace LorvoVan.CrosswordBase.Purchasing.API.Products
{
    public interface IUserProductsListener
    {
        event EventHandler UserProductsChanged;
        event EventHandler UserProductsRestored;
        event EventHandler UserProductPurchased;
        event EventHandler ProductAvailabilityChanged;
    }
}
