// Stand-in for the engine's in-app purchasing service and its store, not the service: it declines
// every purchase. Only a test's own call to UnityPurchasing.PayForTests makes it pay.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, Unknown }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class ProductDefinition
	{
		public string id;
		public ProductType type;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase = true;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();

		/// <summary>
		/// The module argument is ignored: every call gives a new, empty builder.
		/// </summary>
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.all.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static bool pays;

		// The store account: the non-consumables paid for, which a restore hands back.
		static readonly HashSet<string> owned = new HashSet<string>();

		/// <summary>
		/// For tests only: true makes the store pay; false also forgets what was paid for.
		/// </summary>
		public static void PayForTests(bool pay)
		{
			pays = pay;
			if (!pay) owned.Clear();
		}

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store { listener = listener, products = builder.products };
			// Initialization succeeds at once, inside this call, and never reaches
			// OnInitializeFailed, whereas the Unity service answers asynchronously and can fail.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			internal IStoreListener listener;
			public ProductCollection products { get; internal set; }
			public T GetExtension<T>() where T : IStoreExtension => (T)(IStoreExtension)this;

			public void InitiatePurchase(Product product)
			{
				if (!pays)
				{
					Debug.Log("Store: the purchase of " + product.definition.id + " was declined");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				if (product.definition.type == ProductType.NonConsumable) owned.Add(product.definition.id);
				// The result of ProcessPurchase is ignored, so returning Pending leaves nothing
				// pending here, unlike Unity, which holds the purchase until it is confirmed.
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}

			public void RestoreTransactions(Action<bool> callback)
			{
				foreach (var product in products.all.Where(p => owned.Contains(p.definition.id)))
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				callback(true);
			}
		}
	}
}
