// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service: the store initialises with
// the products added, and every purchase answers unpaid (OnPurchaseFailed) while a restore
// restores nothing, unless a test's own call put that product in StandInStore.Paid. Nothing
// else marks a product paid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { NonConsumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public interface IStoreListener
	{
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args);
		void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase (Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T> () where T : class;
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions (Action<bool> callback);
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public bool availableToPurchase { get; internal set; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product> ();

		public Product WithID (string id) => all.FirstOrDefault (p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance () => new StandardPurchasingModule ();
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection ();

		public static ConfigurationBuilder Instance (StandardPurchasingModule module) => new ConfigurationBuilder ();

		public ConfigurationBuilder AddProduct (string id, ProductType type)
		{
			// Every product here is available to purchase; in Unity IAP availability comes from
			// the store's product data.
			products.all.Add (new Product { definition = new ProductDefinition { id = id }, availableToPurchase = true });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>
		/// The stub calls OnInitialized at once, inside Initialize; Unity IAP initializes
		/// asynchronously and may call OnInitializeFailed instead.
		/// </summary>
		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new StandInStore (listener, builder.products);
			listener.OnInitialized (store, store);
		}
	}

	public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		// Products that a test's own call has paid for.
		public static readonly HashSet<string> Paid = new HashSet<string> ();

		readonly IStoreListener listener;

		internal StandInStore (IStoreListener listener, ProductCollection products)
		{
			this.listener = listener;
			this.products = products;
		}

		public ProductCollection products { get; }

		public T GetExtension<T> () where T : class => this as T;

		/// <summary>
		/// The stub answers within the call, from Paid alone; Unity IAP reports the result later,
		/// after the store's purchase flow.
		/// </summary>
		public void InitiatePurchase (Product product)
		{
			bool paid = Paid.Contains (product.definition.id);
			Console.WriteLine ("store: " + product.definition.id + (paid ? " paid" : " not paid"));
			if (paid) {
				listener.ProcessPurchase (new PurchaseEventArgs { purchasedProduct = product });
			} else {
				listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
			}
		}

		public void RestoreTransactions (Action<bool> callback)
		{
			List<Product> restored = products.all.Where (p => Paid.Contains (p.definition.id)).ToList ();
			Console.WriteLine ("store: " + restored.Count + " purchases restored");
			foreach (Product product in restored) {
				listener.ProcessPurchase (new PurchaseEventArgs { purchasedProduct = product });
			}
			callback (true);
		}
	}
}
