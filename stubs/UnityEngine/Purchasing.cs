// Stand-in for Unity IAP (UnityEngine.Purchasing, 2017; no real store): initialisation succeeds at the next frame with the builder's products, a purchase is answered unpaid unless a test sets Engine.StorePays, restore restores nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
	public interface IStoreListener {
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension {
	}

	public interface IAppleExtensions : IStoreExtension {
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider {
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IPurchasingModule {
	}

	public enum InitializationFailureReason { NoProductsAvailable = 1 }

	public enum PurchaseFailureReason { PaymentDeclined = 5 }

	public enum PurchaseProcessingResult { Complete }

	public enum ProductType { Consumable, NonConsumable }

	public class ProductDefinition {
		internal ProductDefinition(string id, ProductType type) {
			this.id = id;
			this.type = type;
		}
		public string id { get; private set; }
		public ProductType type { get; private set; }
	}

	public class ProductMetadata {
		// No store answers, so there is no localized price.
		public string localizedPriceString { get { return string.Empty; } }
	}

	public class Product {
		internal Product(ProductDefinition definition) {
			this.definition = definition;
			metadata = new ProductMetadata();
		}
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		/// <summary>
		/// Always true in this stub; in Unity IAP it depends on whether the store offers the
		/// product.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		/// <summary>
		/// Always null, even after a paid purchase; in Unity IAP a bought product carries its store
		/// receipt.
		/// </summary>
		public string receipt { get { return null; } }
	}

	public class ProductCollection {
		private readonly List<Product> all = new List<Product>();

		internal ProductCollection(IEnumerable<ProductDefinition> definitions) {
			foreach (ProductDefinition definition in definitions) {
				all.Add(new Product(definition));
			}
		}

		public Product WithID(string id) {
			return all.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs {
		internal PurchaseEventArgs(Product product) {
			purchasedProduct = product;
		}
		public Product purchasedProduct { get; private set; }
	}

	public class StandardPurchasingModule : IPurchasingModule {
		private StandardPurchasingModule() {
		}

		public static StandardPurchasingModule Instance() {
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder {
		internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

		private ConfigurationBuilder() {
		}

		/// <summary>
		/// The modules are ignored; Unity IAP uses them to choose the store it talks to.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) {
			return new ConfigurationBuilder();
		}

		// A second product with the same id is ignored.
		public ConfigurationBuilder AddProduct(string id, ProductType type) {
			if (!definitions.Exists(d => d.id == id)) {
				definitions.Add(new ProductDefinition(id, type));
			}
			return this;
		}
	}

	public abstract class UnityPurchasing {
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			Store store = new Store(listener, builder.definitions);
			Engine.NextFrame(() => {
				if (builder.definitions.Count == 0) {
					listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				} else {
					listener.OnInitialized(store, store);
				}
			});
		}

		private class Store : IStoreController, IExtensionProvider, IAppleExtensions {
			private readonly IStoreListener listener;

			public Store(IStoreListener listener, List<ProductDefinition> definitions) {
				this.listener = listener;
				products = new ProductCollection(definitions);
			}

			public ProductCollection products { get; private set; }

			// Answered at the next frame: paid only when a test set Engine.StorePays.
			public void InitiatePurchase(Product product) {
				Engine.NextFrame(() => {
					if (Engine.StorePays) {
						listener.ProcessPurchase(new PurchaseEventArgs(product));
					} else {
						listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					}
				});
			}

			public T GetExtension<T>() where T : IStoreExtension {
				return this is T ? (T)(object)this : default(T);
			}

			// Nothing was bought before, so nothing comes back.
			public void RestoreTransactions(Action<bool> callback) {
				Engine.NextFrame(() => callback(true));
			}
		}
	}
}
