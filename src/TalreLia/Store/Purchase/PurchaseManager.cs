using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using TalreLia.Store.Purchase.Adapters;

namespace TalreLia.Store.Purchase {
  public class PurchaseManager : SettingsObject<PurchaseManager>, IInitializable, IPurchaseAdapter {
    [Serializable]
    private class PurchaseData {
      public List<string> PurchasedProducts = new List<string>();
    }

    public enum State {
      Initializing,
      Stable,
    }

    // Enumerations that are eventually combined into the error enumeration.
    public enum Error {
      Processing,
      FailedToInitalize,
      InvalidItem,
      NetworkUnavailable,
      NotSupported,
      DeviceSettingsUnavailable,
      StoreError,
      UserCancelled,
      Unknown,
    }

    private IPurchaseAdapter adapter;
    [NonSerialized]
    private List<IPurchaseButton> buttons = new List<IPurchaseButton>();
    [NonSerialized]
    private bool isAvailableButton = false;
    [NonSerialized]
    private PurchaseData data;
    private const string PurchaseDataKey = "PurchaseDataKey";

    public State state { get; private set; } = State.Initializing;
    public string PackageId => Application.identifier;


    // ================================================================
    // * IInitializable's implementation.
    // (1) Prepare the product-related configuration..
    public void Init() {
      LoadData();
      adapter = new UnityIapPurchaseAdapter();
      adapter.Init();

      // (2) The buttons become usable once the store knows its products.
      adapter.LoadProductsInfo(
        (products) => {
          state = State.Stable;
          isAvailableButton = true;
          UpdateAllButtons();
          EnableAllButtons();
        },
        (err) => DisableAllButtons()
      );
    }
    // ================================================================


    // ================================================================
    // * Control Buttons
    // (4) Add product button.
    public void AddButton(IPurchaseButton button) {
      // If there is an existing button, it is not added.
      if (buttons.Contains(button)) return;
      
      if (adapter == null) {
        buttons.Add(button);

        button.UpdateButton();
        return;
      }

      buttons.Add(button);

      // If you have added a button, update its status.
      button.UpdateButton();

      // If the current product information update is in progress, the product button cannot be used. 
      if (state != PurchaseManager.State.Initializing) {
        button.EnableButton(isAvailableButton);
      }
    }

    // (18) Delete product button.
    public bool RemoveButton(IPurchaseButton button) {
      return buttons.Remove(button);
    }

    // (17) Update product's UI.
    private void UpdateAllButtons() {
      foreach (IPurchaseButton button in buttons) {
        button.UpdateButton();
      }
    }

    // (17) Determines whether the product button should be exposed.
    private void EnableAllButtons() {
      foreach (IPurchaseButton button in buttons) {
        button.EnableButton(true);
      }
    }

    // (12) Determines whether the product button is to be exposed.
    private void DisableAllButtons() {
      foreach (IPurchaseButton button in buttons) {
        button.EnableButton(false);
      }
    }
    // ================================================================


    // ================================================================
    // * Manage product information.
    // Products can be selected from ProductsSetting not Unity Purchasing Catalog.
    public bool HasProduct(string unityProductId) {
      return GetProduct(unityProductId) != null;
    }
    public bool HasAnyOfProduct(string[] unityProductIds) {
      bool hasAnyOf = false;
      foreach (string unityProductId in unityProductIds) {
        hasAnyOf = hasAnyOf || HasProduct(unityProductId);
      }
      return hasAnyOf;
    }

    // (13) Call to `PurchaseButton.OnClickPurchaseButton()`.
    public void Purchase(string unityProductId, Action<Product> onSuccess, Action<Product, Error> onFailure) {
      Product product = GetProductInstance(unityProductId);

      if (product == null || state == PurchaseManager.State.Initializing) {
        if (onFailure != null) onFailure(product, Error.InvalidItem);
        return;
      }

      adapter.Purchase(unityProductId,
        (p) => { // onSuccess
          UpdateSubscriptionStatus(new string[] { p.GetMetadata().localizedTitle });
          
          RegisterPurchasedProduct(p);

          if (onSuccess != null) onSuccess(p);
        },
        (p, err) => { // onFailure
          if (onFailure != null) onFailure(p, err);
        }
      );
    }

    // (14) Call to `RestoreButton.OnClickButton()`.
    public void RestorePurchases (Action onSuccess, Action<Error> onFailure) {
      if (PurchaseManager.IsPlatformToRestore())  {
        adapter.RestorePurchases(
          () => { // onSuccess
            if (onSuccess != null) onSuccess();

            HashSet<string> targetSet = new HashSet<string>(new string[] { "Non Consumable" });
            UpdateSubscriptionStatus(targetSet.ToArray());
          },
          (err) => { // onFailure
            if (onFailure != null) onFailure(err);
          }
        );
      }
      else {
        if (onFailure != null) onFailure(Error.Unknown);
      }
    }

    public static bool IsPlatformToRestore ()
    {
      bool b = true;
      return b;
    }
    // ================================================================
    

    // ================================================================
    // * Local Data Control
    public ProductCatalogItem GetProduct(string unityProductId) {
      if (adapter == null) return null;
      else return adapter.GetProduct(unityProductId);
    }

    public Product GetProductInstance(string unityProductId) {
      if (adapter == null) return null;
      else return adapter.GetProductInstance(unityProductId);
    }

    // Buttons of the product are created according to the product details..
    public void LoadProductInfo(string unityProductId, Action<Product> onSuccess, Action<Product, Error> onFailure) {
      Product product = GetProductInstance(unityProductId);

      if (product == null || state == PurchaseManager.State.Initializing) {
        if (onFailure != null) onFailure(product, PurchaseManager.Error.InvalidItem);
        return;
      }

      if (onSuccess != null) onSuccess(product);
    }

    // Buttons of the product are created according to the product details..
    public void LoadProductsInfo(Action<Product[]> onSuccess, Action<Error> onFailure) {
      if (adapter == null || state == PurchaseManager.State.Initializing) {
        if (onFailure != null) onFailure(PurchaseManager.Error.InvalidItem);
        return;
      }

      adapter.LoadProductsInfo(onSuccess, onFailure);
    }
    // ================================================================
    

    // ================================================================
    // * Etc.
    // (16) Check the current product purchase status.
    public void UpdateSubscriptionStatus(string[] targets) {
      #if UNITY_ANDROID || UNITY_IOS
        if (ProductSetting.Instance == null || ProductSetting.Instance.GoogleProducts == null) return;

        HashSet<string> targetSet = new HashSet<string>(targets);
        foreach (GoogleProduct product in ProductSetting.Instance.GoogleProducts) {
          if (targetSet.Contains(product.Name))
            APFaker.Instance.IsSubscribed = product.IsSubscribed();
        }
      #else
        Debug.LogFormat("[PurchaseManager.RestorePurchases] Not Supported");
      #endif
    }

    public bool IsValidProduct(Product product) {
      if (product == null) return false;
      return product.HasReceipt() ? new Promotion().IsProductValid(product) : true;
    }
    // ================================================================

    
    // ================================================================
    // * Data Control
    private void LoadData() {
      data = PlayerPrefs.HasKey(PurchaseDataKey) ? JsonUtility.FromJson<PurchaseData>(PlayerPrefs.GetString(PurchaseDataKey)) : new PurchaseData();
    }

    private void SaveData() {
      PlayerPrefs.SetString(PurchaseDataKey, JsonUtility.ToJson(data));
      PlayerPrefs.Save();
    }

    public bool IsPurchased(string unityProductId) {
      return data.PurchasedProducts.Contains(unityProductId);
    }

    public void RegisterPurchasedProduct(Product product) {
      string id = product.UnityProductId;

      if (data.PurchasedProducts.Exists(x => x == id)) return;

      // (17) Register the product to PurchaseManager.
      data.PurchasedProducts.Add(id);
      SaveData();
    }

    [ContextMenu("Reset Data")]
    public void ResetData() {
      data.PurchasedProducts.Clear();
      SaveData();
    }
    // ================================================================
  }
}
