// Stand-in for Unity IAP (UnityEngine.Purchasing) over a store that takes no payment: it initialises with the
// products it is given (titles and prices from the product catalogue in Resources, as Unity IAP's catalogue),
// answers every purchase as unpaid (payment declined), gives no product a receipt and restores nothing.
// Prints what it was asked. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable = 1, Subscription = 2 }
    public enum InitializationFailureReason { }
    public enum PurchaseFailureReason { PurchasingUnavailable = 0, ExistingPurchasePending = 1, ProductUnavailable = 2, UserCancelled = 4, PaymentDeclined = 5 }
    public enum PurchaseProcessingResult { Complete = 0 }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal price)
        {
            localizedPriceString = priceString; localizedTitle = title; localizedDescription = description; isoCurrencyCode = currencyCode; localizedPrice = price;
        }
        public string localizedPriceString { get; }
        public string localizedTitle { get; }
        public string localizedDescription { get; }
        public string isoCurrencyCode { get; }
        public decimal localizedPrice { get; }
    }

    /// <summary>A product of the store; the store is never paid, so it has no receipt and no transaction.</summary>
    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase => true;
        public bool hasReceipt => receipt != null;
        public string receipt => null;
        public string transactionID => null;
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all) { this.all = all; }
        public Product[] all { get; }
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    [Serializable]
    public class LocalizedProductDescription
    {
        public string title = "", description = "";
    }

    [Serializable]
    public class Price
    {
        public decimal value;
    }

    [Serializable]
    public class ProductCatalogItem
    {
        public string id;
        public ProductType type;
        public LocalizedProductDescription defaultDescription = new LocalizedProductDescription();
        public Price googlePrice = new Price();
    }

    [Serializable]
    public class ProductCatalog
    {
        public List<ProductCatalogItem> products = new List<ProductCatalogItem>();
        public ICollection<ProductCatalogItem> allProducts => products;

        /// <summary>Reads Resources/IAPProductCatalog, where Unity IAP keeps its catalogue.</summary>
        public static ProductCatalog LoadDefaultCatalog()
        {
            var asset = Resources.Load<TextAsset>("IAPProductCatalog");
            return asset == null ? new ProductCatalog() : JsonUtility.FromJson<ProductCatalog>(asset.text);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IGooglePlayStoreExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface ITransactionHistoryExtensions : IStoreExtension { }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEvent);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new UnpaidStore(listener, builder.products);
            Console.WriteLine($"[store] initialised with {string.Join(", ", builder.products.Select(p => p.id))}");
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>The store behind the stand-in: it knows the products it was given and is never paid.</summary>
    internal sealed class UnpaidStore : IStoreController, IExtensionProvider, IAppleExtensions, IGooglePlayStoreExtensions
    {
        private readonly IStoreListener listener;

        public UnpaidStore(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
        {
            this.listener = listener;
            var catalog = ProductCatalog.LoadDefaultCatalog().allProducts;
            products = new ProductCollection(definitions.Select(d =>
            {
                var item = catalog.FirstOrDefault(i => i.id == d.id) ?? new ProductCatalogItem();
                var price = "$" + item.googlePrice.value.ToString("0.00", CultureInfo.InvariantCulture);
                return new Product(d, new ProductMetadata(price, item.defaultDescription.title, item.defaultDescription.description, "USD", item.googlePrice.value));
            }).ToArray());
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(Product product)
        {
            Console.WriteLine($"[store] purchase {product.definition.id}: payment declined");
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>() where T : IStoreExtension => this is T extension ? extension : default;

        public void RestoreTransactions(Action<bool> callback)
        {
            Console.WriteLine("[store] restore: nothing was bought, nothing restored");
            callback(true);
        }
    }
}
