using System;
using System.Collections.Generic;
using System.Linq;

#if !UNITY_WSA

using UnityEngine;
using UnityEngine.Purchasing;

namespace TalreLia.Store.Purchase.Adapters
{
    public class UnityIapPurchaseAdapter : IStoreListener, IPurchaseAdapter
    {
        private static IStoreController storeController;
        private static IExtensionProvider storeExtensionProvider;

        private List<Action> eventsOnSuccessInitialize = new List<Action>();
        private List<Action<PurchaseManager.Error>> eventsOnFailureInitialize = new List<Action<PurchaseManager.Error>>();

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
            get { return storeExtensionProvider; }
        }

        public void Init()
        {
            InitializePurchasing(null, null);
        }

        /// <summary>
        /// Callers that come while the store is initialising wait in the lists for its answer.
        /// </summary>
        private void InitializePurchasing(Action onSuccess, Action<PurchaseManager.Error> onFailure)
        {
            if (IsInitialized())
            {
                onSuccess?.Invoke();
                return;
            }

            eventsOnSuccessInitialize.Add(onSuccess);
            eventsOnFailureInitialize.Add(onFailure);
            if (isInitializing) return;
            isInitializing = true;

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (ProductCatalogItem item in ProductCatalog.LoadDefaultCatalog().allProducts)
            {
                builder.AddProduct(item.id, item.type);
            }
            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            return storeController != null && storeExtensionProvider != null;
        }

        public ProductCatalogItem GetProduct(string unityProductId)
        {
            return ProductCatalog.LoadDefaultCatalog().allProducts.FirstOrDefault(item => item.id == unityProductId);
        }

        public Product GetProductInstance(string unityProductId)
        {
            if (!IsInitialized()) return null;
            return ConvertToUnityIapProduct(storeController.products.WithID(unityProductId));
        }

        public void LoadProductInfo(string unityProductId, Action<Product> onSuccess, Action<Product, PurchaseManager.Error> onFailure)
        {
            if (!IsInitialized())
            {
                InitializePurchasing(() => LoadProductInfo(unityProductId, onSuccess, onFailure), (err) => onFailure?.Invoke(null, err));
                return;
            }

            Product product = GetProductInstance(unityProductId);
            if (product == null) onFailure?.Invoke(null, PurchaseManager.Error.InvalidItem);
            else onSuccess?.Invoke(product);
        }

        public void LoadProductsInfo(Action<Product[]> onSuccess, Action<PurchaseManager.Error> onFailure)
        {
            if (!IsInitialized())
            {
                InitializePurchasing(() => LoadProductsInfo(onSuccess, onFailure), onFailure);
                return;
            }

            onSuccess?.Invoke(storeController.products.all.Select(ConvertToUnityIapProduct).ToArray());
        }

        public void Purchase(string unityProductId, Action<Product> onSuccess, Action<Product, PurchaseManager.Error> onFailure)
        {
            if (!IsInitialized())
            {
                InitializePurchasing(() => Purchase(unityProductId, onSuccess, onFailure), (err) => onFailure?.Invoke(null, err));
                return;
            }

            UnityEngine.Purchasing.Product product = storeController.products.WithID(unityProductId);
            if (product == null || !product.availableToPurchase)
            {
                onFailure?.Invoke(ConvertToUnityIapProduct(product), PurchaseManager.Error.InvalidItem);
                return;
            }
            if (isPurchasing)
            {
                onFailure?.Invoke(ConvertToUnityIapProduct(product), PurchaseManager.Error.Processing);
                return;
            }

            isPurchasing = true;
            onSuccessPurchase = onSuccess;
            onFailurePurchase = onFailure;
            storeController.InitiatePurchase(product);
        }


        public void RestorePurchases(Action onSuccess, Action<PurchaseManager.Error> onFailure)
        {
            if (!IsInitialized())
            {
                InitializePurchasing(() => RestorePurchases(onSuccess, onFailure), onFailure);
                return;
            }

            // Restored products come through ProcessPurchase before the store reports the result.
            Action<bool> onRestored = (restored) =>
            {
                if (restored) onSuccess?.Invoke();
                else onFailure?.Invoke(PurchaseManager.Error.StoreError);
            };
            if (Application.platform == RuntimePlatform.IPhonePlayer) m_AppleExtensions.RestoreTransactions(onRestored);
            else m_GooglePlayStoreExtensions.RestoreTransactions(onRestored);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            storeController = controller;
            storeExtensionProvider = extensions;
            m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
            m_GooglePlayStoreExtensions = extensions.GetExtension<IGooglePlayStoreExtensions>();
            isInitializing = false;

            Action[] waiting = eventsOnSuccessInitialize.ToArray();
            eventsOnSuccessInitialize.Clear();
            eventsOnFailureInitialize.Clear();
            foreach (Action action in waiting) action?.Invoke();
        }

        public bool IsValidProduct(Product product)
        {
            return product != null && product.IsAvailableToPurchase();
        }

        private bool IsAvailableSubscriptionInStore(UnityEngine.Purchasing.Product item)
        {
            return default;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            isInitializing = false;

            Action<PurchaseManager.Error>[] waiting = eventsOnFailureInitialize.ToArray();
            eventsOnSuccessInitialize.Clear();
            eventsOnFailureInitialize.Clear();
            foreach (Action<PurchaseManager.Error> action in waiting) action?.Invoke(PurchaseManager.Error.FailedToInitalize);
        }

        /// <summary>
        /// Called only when the store says the product is paid for.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            Action<Product> onSuccess = onSuccessPurchase;
            EndPurchase();
            onSuccess?.Invoke(ConvertToUnityIapProduct(args.purchasedProduct));
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(UnityEngine.Purchasing.Product unityProduct, PurchaseFailureReason failureReason)
        {
            Action<Product, PurchaseManager.Error> onFailure = onFailurePurchase;
            EndPurchase();
            onFailure?.Invoke(ConvertToUnityIapProduct(unityProduct), ConvertToError(failureReason));
        }

        private void EndPurchase()
        {
            isPurchasing = false;
            onSuccessPurchase = null;
            onFailurePurchase = null;
        }

        private static PurchaseManager.Error ConvertToError(PurchaseFailureReason reason)
        {
            switch (reason)
            {
                case PurchaseFailureReason.PurchasingUnavailable: return PurchaseManager.Error.NotSupported;
                case PurchaseFailureReason.ExistingPurchasePending: return PurchaseManager.Error.Processing;
                case PurchaseFailureReason.ProductUnavailable: return PurchaseManager.Error.InvalidItem;
                case PurchaseFailureReason.UserCancelled: return PurchaseManager.Error.UserCancelled;
                case PurchaseFailureReason.PaymentDeclined: return PurchaseManager.Error.StoreError;
                default: return PurchaseManager.Error.Unknown;
            }
        }

        private UnityIapProduct ConvertToUnityIapProduct(UnityEngine.Purchasing.Product product)
        {
            return product == null ? null : new UnityIapProduct(product);
        }
    }
}
#endif
