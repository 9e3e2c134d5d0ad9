// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service: it initializes with the products the game
// configures and answers every purchase unpaid (OnPurchaseFailed), each on a later frame, with no receipts. Only a
// test's own call to UnityPurchasing.ApprovePurchaseForTest, made while a purchase waits for its answer, makes it
// succeed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable
	}

	public enum PurchaseProcessingResult
	{
		Complete
	}

	public enum InitializationFailureReason
	{
	}

	public enum PurchaseFailureReason
	{
		ProductUnavailable,
		PaymentDeclined
	}

	public enum AndroidStore
	{
		GooglePlay
	}

	public interface IPurchasingModule
	{
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);

		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }

		void InitiatePurchase(string productId);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		/// <summary>
		/// The store argument is ignored in this stub; in Unity IAP it picks the Android store that
		/// handles billing.
		/// </summary>
		public static StandardPurchasingModule Instance(AndroidStore store)
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			definitions.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, ProductType type)
		{
			storeSpecificId = id;
			this.type = type;
		}

		public string storeSpecificId { get; }

		public ProductType type { get; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; }

		public string localizedTitle { get; internal set; }

		public string localizedDescription { get; internal set; }

		public decimal localizedPrice { get; internal set; }

		public string isoCurrencyCode { get; internal set; }
	}

	public class Product
	{
		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			// Every product gets the same fixed metadata here, titled with its id; Unity IAP fills
			// it from the store's listing.
			metadata = new ProductMetadata
			{
				localizedPrice = 1.99m,
				localizedPriceString = "$1.99",
				isoCurrencyCode = "USD",
				localizedTitle = definition.storeSpecificId,
				localizedDescription = string.Empty
			};
		}

		public ProductDefinition definition { get; }

		public ProductMetadata metadata { get; }

		public bool hasReceipt { get; internal set; }

		public string transactionID { get; internal set; }
	}

	public class ProductCollection
	{
		internal ProductCollection(Product[] all)
		{
			this.all = all;
		}

		public Product[] all { get; }
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; }
	}

	public static class UnityPurchasing
	{
		private static StoreController store;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Console.WriteLine("[UnityIAP] Initialize " + string.Join(", ", builder.definitions.Select(d => d.storeSpecificId)));
			store = new StoreController(listener, builder.definitions.Select(d => new Product(d)).ToArray());
			new Task(AnswerInitialized(store));
		}

		/// <summary>A store answers on a later frame, not inside the call.</summary>
		private static IEnumerator AnswerInitialized(StoreController controller)
		{
			yield return null;
			controller.listener.OnInitialized(controller, new ExtensionProvider());
		}

		/// <summary>For tests only: the purchase of the product that waits for its answer is paid and handed to
		/// ProcessPurchase. False when no such purchase waits.</summary>
		public static bool ApprovePurchaseForTest(string productId)
		{
			Product product = store?.pending;
			if (product == null || product.definition.storeSpecificId != productId)
			{
				return false;
			}
			store.pending = null;
			product.hasReceipt = true;
			product.transactionID = Guid.NewGuid().ToString("N");
			Console.WriteLine("[UnityIAP] purchase of " + productId + " approved by a test");
			// The returned PurchaseProcessingResult is ignored here; in Unity IAP a Pending result
			// keeps the transaction open until it is confirmed.
			store.listener.ProcessPurchase(new PurchaseEventArgs(product));
			return true;
		}

		private class ExtensionProvider : IExtensionProvider
		{
		}

		private class StoreController : IStoreController
		{
			internal readonly IStoreListener listener;
			internal Product pending;

			public StoreController(IStoreListener listener, Product[] all)
			{
				this.listener = listener;
				products = new ProductCollection(all);
			}

			public ProductCollection products { get; }

			public void InitiatePurchase(string productId)
			{
				Product product = products.all.FirstOrDefault(p => p.definition.storeSpecificId == productId);
				Console.WriteLine("[UnityIAP] InitiatePurchase " + productId);
				// A second purchase started before the first is answered replaces it here, and the
				// first then gets no answer; Unity IAP fails the second with
				// ExistingPurchasePending.
				pending = product;
				new Task(AnswerUnpaid(product));
			}

			private IEnumerator AnswerUnpaid(Product product)
			{
				yield return null;
				if (product == null || pending == product)
				{
					pending = null;
					Console.WriteLine("[UnityIAP] purchase of " + (product == null ? "an unknown product" : product.definition.storeSpecificId) + " failed: unpaid");
					listener.OnPurchaseFailed(product, product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined);
				}
			}
		}
	}
}
