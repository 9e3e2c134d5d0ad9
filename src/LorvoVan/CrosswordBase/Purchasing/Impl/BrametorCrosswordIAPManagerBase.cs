/*
 * Extends IAPManagerBase so that retrieved store products are split into the single remove-ads
 * product, matched by the id each subclass supplies through RemoveAdsProductId, and a list of
 * every other product. Callers read both through IBrametorCrosswordIAPManager.
 */
using System.Collections.Generic;
using Brametor.Common.Analytics.API;
using Brametor.Common.Purchasing.API;
using Brametor.Common.Purchasing.Impl;
using Brametor.Common.Settings.API;
using LorvoVan.CrosswordBase.Purchasing.API;

namespace LorvoVan.CrosswordBase.Purchasing.Impl
{
	public abstract class BrametorCrosswordIAPManagerBase : IAPManagerBase, IBrametorCrosswordIAPManager, IIAPManager
	{
		#region Construction

		protected BrametorCrosswordIAPManagerBase(IAnalytics analytics, IAppSettingsListener appSettings)
            : base (analytics, appSettings)
		{
			PackProducts = new List<IProduct>();
		}

		#endregion

		#region Abstract

		public abstract string RemoveAdsProductId { get; }

		#endregion

		#region IBrametorCrosswordIAPManager implementation

		public IProduct RemoveAdsProduct { get; private set; }

		public IList<IProduct> PackProducts { get; private set; }

        #endregion

        #region Overrides

        protected override void HandleProductsRetrieved(IList<IProduct> products)
		{
			// Ids are compared exactly. If none matches, RemoveAdsProduct keeps its previous
			// value, and every non-matching product is appended to the list created in the
			// constructor.
			foreach (var product in products)
			{
				if (string.Equals(product.ProductId, RemoveAdsProductId))
				{
					RemoveAdsProduct = product;
				}
				else
				{
					this.PackProducts.Add(product);
				}
			}
		}

		#endregion
	}
}
