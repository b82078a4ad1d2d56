using System;
using System.Collections.Generic;

#if !UNITY_WSA

using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;
using UnityEngine.Purchasing.MiniJSON;

namespace TalreLia.Store.Purchase.Adapters
{
    public class UnityIapPurchaseAdapter : IStoreListener, IPurchaseAdapter
    {
        private static IStoreController storeController;
        private static IExtensionProvider storeExtensionProvider;

        private List<Action> eventsOnSuccessInitialize;
        private List<Action<PurchaseManager.Error>> eventsOnFailureInitialize;

        private bool isInitializing;

        private Action<Product> onSuccessPurchase;
        private Action<Product, PurchaseManager.Error> onFailurePurchase;
        private bool isPurchasing;

        IAppleExtensions m_AppleExtensions;
        ITransactionHistoryExtensions m_TransactionHistoryExtensions;
        IGooglePlayStoreExtensions m_GooglePlayStoreExtensions;


        Dictionary<string, string> introductory_info_dict = null;
        
        public static IExtensionProvider StoreExtensionProvider
        {
            get { return null; }
        }

        private void InitializePurchasing(Action onSuccess, Action<PurchaseManager.Error> onFailure)
        {
        }

        private bool IsInitialized()
        {
            return false;
        }

        public ProductCatalogItem GetProduct(string unityProductId)
        {
            return null;
        }

        public Product GetProductInstance(string unityProductId)
        {
            return null;
        }

        public void LoadProductInfo(string unityProductId, Action<Product> onSuccess, Action<Product, PurchaseManager.Error> onFailure)
        {
        }

        public void LoadProductsInfo(Action<Product[]> onSuccess, Action<PurchaseManager.Error> onFailure)
        {
        }

        public void Purchase(string unityProductId, Action<Product> onSuccess, Action<Product, PurchaseManager.Error> onFailure)
        {
        }


        public void RestorePurchases(Action onSuccess, Action<PurchaseManager.Error> onFailure)
        {
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
        }

        public bool IsValidProduct(Product product)
        {
            return default;
        }

        private bool IsAvailableSubscriptionInStore(UnityEngine.Purchasing.Product item)
        {
            return default;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            return default;
        }

        public void OnPurchaseFailed(UnityEngine.Purchasing.Product unityProduct, PurchaseFailureReason failureReason)
        {
        }

        private UnityIapProduct ConvertToUnityIapProduct(UnityEngine.Purchasing.Product product)
        {
            return null;
        }
    }
}
#endif
