// Stand-in for Unity's in-app purchasing (UnityEngine.Purchasing): the billing stand-in. No store is
// reached: products have no price, and every purchase is declined unless a test sets paid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {

    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IStoreListener {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension {
    }

    public interface IExtensionProvider {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension {
        void RestoreTransactions(Action<bool> callback);
    }

    public class ProductDefinition {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
    }

    public class ProductMetadata {
        public string localizedPriceString { get; internal set; }
    }

    public class Product {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
    }

    public class ProductCollection {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs {
        public Product purchasedProduct { get; internal set; }
    }

    public class StandardPurchasingModule {
        public static StandardPurchasingModule Instance() {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type) {
            products.all.Add(new Product {
                definition = new ProductDefinition { id = id, storeSpecificId = id },
                metadata = new ProductMetadata { localizedPriceString = "" },
                availableToPurchase = true
            });
            return this;
        }
    }

    public static class UnityPurchasing {
        /// <summary>The stand-in's own paid switch. Only a test's own call sets it; a boot clears it.</summary>
        public static bool paid;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
            Store store = new Store { listener = listener, products = builder.products };
            // OnInitialized is called before Initialize returns; in Unity Purchasing,
            // initialization is asynchronous and the listener hears back later.
            listener.OnInitialized(store, store);
        }
    }

    class Store : IStoreController, IExtensionProvider, IAppleExtensions {
        internal IStoreListener listener;

        public ProductCollection products { get; internal set; }

        public void InitiatePurchase(Product product) {
            if (UnityPurchasing.paid) {
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
            else {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        public T GetExtension<T>() where T : IStoreExtension {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback) {
            // Restoring always reports failure and never calls ProcessPurchase, whereas an Apple
            // store restore replays owned purchases through ProcessPurchase.
            callback(false);
        }
    }
}
