using System.Collections.Generic;
using System.Linq;
using Brametor.Common.Settings.Impl;
using LorvoVan.BrametorCrossword.AWS;
using LorvoVan.BrametorCrossword.Model.Downloaders.Impl;
using LorvoVan.CrosswordBase.Model.Packs.API;
using LorvoVan.CrosswordBase.Model.Packs.Index.API;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Crossword.Tests
{
	public class StoreTests : GameTest
	{
		private const string RemoveAds = "mobi.lorvovan.crossword.en.iap.6.removeads";

		[Fact]
		public void AppSettingsAreFetchedFilteredCachedAndReadAfterARestartWithoutTheServer()
		{
			Play();
			IList<string> fetched = Context.AppSettingsListener.GetProductsIds();
			bool phoneUseCase = Context.AppSettingsListener.IsUseCaseEnabled("show_vignette_ads");
			Player.Reset();
			PlayWithoutServer();

			Assert.Equal(new[] { RemoveAds, "pack_004" }, fetched);
			Assert.True(phoneUseCase);
			Assert.Equal(fetched, Context.AppSettingsListener.GetProductsIds());
		}

		[Fact]
		public void UnpaidPackPurchaseReachesTheErrorAndChangesNothing()
		{
			Play("pack 1", "back");
			var products = Context.GameManager.UserProductsManager;
			var results = new List<string>();

			products.PurchaseProduct(products.PackProducts.Single(), "test", () => results.Add("paid"), () => results.Add("unpaid"));
			Play("wait 1");

			var user = Context.GameManager.LocalUserManager.CurrentUser;
			Assert.Equal(new[] { "unpaid" }, results);
			Assert.Empty(user.ProductsIds);
			Assert.DoesNotContain("pack-004", user.PackIds);
		}

		[Fact]
		public void ApprovedPackPurchaseRecordsTheProductAndGivesThePack()
		{
			Play("pack 1", "back");
			var products = Context.GameManager.UserProductsManager;
			var results = new List<string>();

			products.PurchaseProduct(products.PackProducts.Single(), "test", () => results.Add("paid"), () => results.Add("unpaid"));
			UnityPurchasing.ApprovePurchaseForTest("pack_004");
			Play("wait 1");

			var user = Context.GameManager.LocalUserManager.CurrentUser;
			Assert.Equal(new[] { "paid" }, results);
			Assert.Equal(new[] { "pack_004" }, user.ProductsIds);
			Assert.Contains("pack-004", user.PackIds);
		}

		[Fact]
		public void RestoringWithNoReceiptsRestoresNothing()
		{
			Play();
			var results = new List<string>();

			Context.GameManager.UserProductsManager.RestorePurchasedProducts(() => results.Add("restored"), () => results.Add("failed"));

			Assert.Equal(new[] { "restored" }, results);
			Assert.Empty(Context.GameManager.LocalUserManager.CurrentUser.ProductsIds);
			Assert.False(Context.GameManager.UserProductsManager.UserPurchasedRemoveAdsProduct);
		}

		[Fact]
		public void RemotePackIndexAndPackAreDownloadedFromS3()
		{
			var downloader = new BrametorCrosswordAWSS3PacksDownloader(new RCAWSManager().S3Client);
			IPackIndex index = null;
			IList<IPack> packs = null;

			downloader.GetPackIndex(i => index = i, () => { });
			downloader.DownloadPacks(new[] { "pack-003" }, p => packs = p, () => { });
			Player.Run(1f);

			Assert.Equal(new[] { "pack-001", "pack-002", "pack-003", "pack-004" }, index.Packs.Select(p => p.PackId));
			Assert.Equal("pack_004", index.Packs[3].ProductId);
			Assert.Equal("Breakfast", packs.Single().Title);
			Assert.Equal(2, packs.Single().CrosswordPuzzles.Count);
		}
	}
}
