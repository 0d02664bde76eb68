// Stand-in for Unity IAP (UnityEngine.Purchasing, legacy API). A store can't be had here: Initialize
// answers OnInitialized with the products the builder defined, and every purchase answers unpaid
// (OnPurchaseFailed). Only a test's own call to PayNextPurchase makes the next purchase go through.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public interface IPurchasingModule { }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The product type is dropped here; Unity IAP keeps it in the definition's type
            // property.
            products.Add(new ProductDefinition { id = id, storeSpecificId = id });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener);
            foreach (ProductDefinition d in builder.products)
                store.products.all.Add(new Product { definition = d, metadata = new ProductMetadata { localizedPriceString = Store.PriceOf(d.id) }, availableToPurchase = true });
            // Initialisation never fails here: OnInitializeFailed is not called, and every product
            // is offered as available, whereas Unity IAP can fail to initialise or mark a product
            // unavailable.
            Engine.Schedule(0f, () => listener.OnInitialized(store, store));
        }
    }

    /// <summary>The stand-in store: it answers every purchase unpaid unless a test paid for it.</summary>
    sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        internal static int paidPurchases;
        readonly IStoreListener listener;
        internal readonly ProductCollection products = new ProductCollection();

        internal Store(IStoreListener listener) { this.listener = listener; }

        /// <summary>Test-only: the next purchase is paid.</summary>
        internal static void PayNextPurchase() { paidPurchases++; }

        /// <summary>No store gives prices here; the labels show the product is offered, not what it costs.</summary>
        internal static string PriceOf(string id) { return "(price: " + id + ")"; }

        ProductCollection IStoreController.products { get { return products; } }

        public void InitiatePurchase(Product product)
        {
            Engine.Report("store purchase asked: " + product.definition.id);
            bool paid = paidPurchases > 0;
            if (paid) paidPurchases--;
            Engine.Schedule(0f, () =>
            {
                // The result ProcessPurchase returns is ignored here; Unity IAP holds a purchase
                // answered Pending and delivers it again until it is confirmed.
                if (paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            });
        }

        public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }

        public void RestoreTransactions(Action<bool> callback)
        {
            Engine.Report("store restore asked");
            // Restoring always reports success here, and no purchase is delivered again, unlike
            // Unity IAP on Apple platforms, which replays restored purchases through
            // ProcessPurchase.
            Engine.Schedule(0f, () => callback(true));
        }
    }
}
