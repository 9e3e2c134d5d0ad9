/*
 * Extends the shared purchasing manager with a remove-ads product and a list of pack products.
 */
using System.Collections.Generic;
using Brametor.Common.Purchasing.API;

namespace LorvoVan.CrosswordBase.Purchasing.API
{
    public interface IBrametorCrosswordIAPManager : IIAPManager
    {
        IProduct RemoveAdsProduct { get; }
        IList<IProduct> PackProducts { get; }
    }
}
