// Stand-in for Unity IAP (UnityEngine.Purchasing), not the store itself. It initialises with the
// products that the code adds, owns none of them, and answers every purchase and restore unpaid.
// Only a test's own call to StandInStore.ApprovePurchase delivers a paid purchase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing.Security { }

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum PurchaseProcessingResult { Complete, Pending }

	public class ProductDefinition { public string id; public ProductType type; }
	public class Product
	{
		public ProductDefinition definition;
		public bool hasReceipt;
	}
	public class ProductCollection
	{
		internal List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}
	public class PurchaseEventArgs { public Product purchasedProduct { get; internal set; } }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}
	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}
	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule { public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); } }

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();
		/// <summary>
		/// The module is ignored here; Unity uses it to choose the store.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// OnInitialized is called before Initialize returns, whereas Unity IAP reports
			// initialization later, asynchronously.
			StandInStore.current = new StandInStore(listener, builder.products);
			Console.WriteLine("Store: initialised with " + string.Join(", ", builder.products.Select(p => p.definition.id)) + "; nothing owned");
			listener.OnInitialized(StandInStore.current, StandInStore.current);
		}
	}

	public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		public static StandInStore current;
		readonly IStoreListener listener;
		public ProductCollection products { get; } = new ProductCollection();

		internal StandInStore(IStoreListener listener, List<Product> products) { this.listener = listener; this.products.all = products; }

		public void InitiatePurchase(string productId)
		{
			Console.WriteLine("Store: purchase of " + productId + " answered unpaid");
			listener.OnPurchaseFailed(products.WithID(productId), PurchaseFailureReason.PaymentDeclined);
		}
		public void RestoreTransactions(Action<bool> callback)
		{
			Console.WriteLine("Store: restore answered unpaid, nothing to restore");
			callback(false);
		}
		public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

		// For tests only: the store delivers a paid purchase of the product.
		public PurchaseProcessingResult ApprovePurchase(string productId)
		{
			Product product = products.WithID(productId);
			product.hasReceipt = true;
			return listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
		}
	}
}
