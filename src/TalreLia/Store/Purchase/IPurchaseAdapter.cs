/*
 * Adapter over Unity IAP: it initializes, looks up catalog items and products by Unity product id,
 * loads product info, purchases and restores, and reports each result through success and failure
 * callbacks.
 */
using System;
using UnityEngine.Purchasing;

namespace TalreLia.Store.Purchase
{
    public interface IPurchaseAdapter
    {
        void Init();
        ProductCatalogItem GetProduct(string unityProductId);
        Product GetProductInstance(string unityProductId);
        /// <summary>
        /// On failure the callback gets the product together with a PurchaseManager error.
        /// </summary>
        void LoadProductInfo(string unityProductId, Action<Product> onSuccess, Action<Product, PurchaseManager.Error> onFailure);
        void LoadProductsInfo(Action<Product[]> onSuccess, Action<PurchaseManager.Error> onFailure);
        void Purchase(string unityProductId, Action<Product> onSuccess, Action<Product, PurchaseManager.Error> onFailure);
        void RestorePurchases(Action onSuccess, Action<PurchaseManager.Error> onFailure);
        bool IsValidProduct(Product product);
    }
}
