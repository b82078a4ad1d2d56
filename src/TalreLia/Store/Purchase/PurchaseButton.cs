/*
 * Ties a Unity UI Button to one in-app product. On Start it registers with the PurchaseManager
 * singleton, which then calls UpdateButton and EnableButton on it, and on OnDestroy it
 * unregisters. UpdateButton fills the labels from the manager's product instance, then picks a
 * ButtonState from the product's validity, the locally recorded purchase list and the manager's
 * state. The button is interactable only when a flag set by SetState, a flag set by
 * UpdateAvailable and the caller's argument are all true. A click moves to Processing, disables
 * the button and passes success and failure callbacks to the manager's Purchase.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using TalreLia.Attributes;

namespace TalreLia.Store.Purchase {
  [RequireComponent (typeof(Button))]
  public partial class PurchaseButton : MonoBehaviour, IPurchaseButton {
    public enum ButtonState {
      Initializing = 0, // initializng purchase manager
      Unpurchased = 1, // manager is ready. you can purchase the product
      Processing = 2, // processing the product purchase or restore purchase
      Purchased = 3, // the product is purchased
      Error = 4, // error has occurred
    }

    [HideInInspector]
    [SerializeField]
    protected string unityProductId;

    [SerializeField]
    [Disable]
    private ButtonState state = ButtonState.Initializing;

    [Tooltip("Called when the productment process is completed.")]
    [SerializeField]
    public OnChangeButtonState onChangeButtonState;

    [Tooltip("Called when the product purchase is completed.")]
    [SerializeField]
    public OnPurchaseCompletedEvent onPurchaseComplete;

    [Tooltip("Called when the product purchase is failed.")]
    [SerializeField]
    public OnPurchaseFailedEvent onPurchaseFailed;

    [Header("Text")]
    [Tooltip("The text of the product name.")]
    [SerializeField]
    protected Text titleLabel = null;

    [Tooltip("The text of the product description.")]
    [SerializeField]
    protected Text descriptionLabel = null;

    [Tooltip("The text of the product price.")]
    [SerializeField]
    protected Text priceLabel = null;

    /// <summary>
    /// SetState sets this; it is true only in Unpurchased or Error, so a Purchased or Processing
    /// button stays non-interactable even after EnableButton(true).
    /// </summary>
    protected bool isAvailableByState = false;
    /// <summary>
    /// Holds the result of IsValidProduct, which is false while the manager has no product instance
    /// for this id.
    /// </summary>
    protected bool isAvailableByManager = false;
    private Button _button = null;


    public string UnityProductId => unityProductId;
    public ButtonState State => state;

    /// <summary>
    /// Caches the Button on first use; RequireComponent makes sure the component exists on the
    /// object.
    /// </summary>
    protected Button button {
      get {
        if (_button == null)
          _button = GetComponent<Button>();
        return _button;
      }
    }

    
    // ================================================================
    // * Sequence
    // (0) Call `UpdateButton()`.
    // (1) Adds the button to `PurchaseManager`.
    // (2) Register products to `PurchaseManager`.
    void Start () {
      PurchaseManager.Instance.AddButton(this);
    }

    // (18) Delete product button.
    void OnDestroy () {
      PurchaseManager.Instance.RemoveButton(this);
    }

    // (3) Update the purchase status of the product to the button.
    // (16) Update the purchase status of product when button is activated. Default `onEnable`.
    public void UpdateButton () {
      // UpdateUI does nothing for a null product, so the labels keep their previous text until the
      // manager can return an instance.
      UpdateUI(PurchaseManager.Instance.GetProductInstance(unityProductId));

      if (PurchaseManager.Instance.IsValidProduct(PurchaseManager.Instance.GetProductInstance(unityProductId)))
      {
        UpdateAvailable();
        EnableButton(true);

        // Whether the product is purchased comes from the manager's saved id list, and it is
        // checked before the manager's state. For example, a valid product already in that list
        // shows Purchased even while the manager is Initializing.
        if (IsProductPurchased(unityProductId) == true) {
          SetState(ButtonState.Purchased);
          return;
        }
        else if (PurchaseManager.Instance.state != PurchaseManager.State.Stable) {
          SetState(ButtonState.Error);
          return;
        }
      }
      else {
        // A missing or invalid product also ends in Error, but both the manager flag and the
        // argument are false, so the button stays non-interactable.
        UpdateAvailable();
        EnableButton(false);
        SetState(ButtonState.Error);
        return;
      }

      // Reached only for a valid, unpurchased product while the manager is Stable.
      SetState(ButtonState.Unpurchased);
    }
    
    // (3) Make the button interactable.
    // (17) Button Interactable Control. Default `onEnable`.
    public void EnableButton (bool enable) {
      button.interactable = (isAvailableByState && isAvailableByManager && enable);
    }

    protected void SetState (ButtonState state) {
      this.state = state;
      // The flag is set before listeners run, so a listener that calls EnableButton already sees
      // the new state.
      isAvailableByState = state == ButtonState.Unpurchased || state == ButtonState.Error;
      if (onChangeButtonState != null) onChangeButtonState.Invoke(state);
    }

    private bool IsProductPurchased (string unityProductId) {
      return PurchaseManager.Instance.IsPurchased(unityProductId);
    }

    // (17) Determines whether the button should be exposed.
    // (19) Determines whether the button should be exposed by Restore.
    protected void UpdateAvailable () {
      // Uses the same validity test as UpdateButton's first branch, so both agree on whether the
      // product can be offered.
      isAvailableByManager = PurchaseManager.Instance.IsValidProduct(PurchaseManager.Instance.GetProductInstance(unityProductId));
    }

    // (17) (19) Update product's UI.
    protected void UpdateUI (Product product) {
      if (product != null) {
        if (titleLabel != null) titleLabel.text = product.GetMetadata().localizedTitle;
        if (descriptionLabel != null) descriptionLabel.text = product.GetMetadata().localizedDescription;
        if (priceLabel != null) priceLabel.text = product.GetMetadata().localizedPriceString;
      }
    }
    // ================================================================


    // ================================================================
    // * Button Events
    // (6) Procuct purchase button.
    public void OnClickPurchaseButton() {
      // (7) Set the status to Processing.
      SetState(ButtonState.Processing);

      // (8) Make the button uninteractable.
      EnableButton(false);

      // (9) Purchase the product.
      bool purchased = false;
      // On success the product is added to the saved list (duplicate ids are ignored), then
      // UpdateButton switches the state to Purchased before the completion event fires. On failure
      // the state becomes Error and the button is re-enabled.
      PurchaseManager.Instance.Purchase(unityProductId,
        // Called when the product is purchased.
        (Product p) => { 
          // (15) Register the product to PurchaseManager
          PurchaseManager.Instance.RegisterPurchasedProduct(p);

          // (16) Since it is an update of the button's state, it is updated through `UpdateButton()`.
          UpdateButton();

          // (14) Exposing a successful purchase event.
          if (onPurchaseComplete != null) onPurchaseComplete.Invoke(p);

          purchased = true;
        },
        // Called if product purchase fails.
        (Product p, PurchaseManager.Error err) => {
          // (10) Set the status to Error.
          SetState(ButtonState.Error);

          // (11) Make the button interactable.
          EnableButton(true);

          // (12) Expose purchase failure events.
          if (onPurchaseFailed != null) onPurchaseFailed.Invoke(p, err);
        }
      );

      // This is true only if the success callback ran before Purchase returned. A manager that
      // rejects at once, for example with InvalidItem while Initializing, takes the failure path
      // and leaves it false.
      if (purchased)
      {
        // The object is looked up by its exact scene name and destroyed only after a purchase that
        // completed right away.
        GameObject cashback = GameObject.Find("CashBackVC_v2(Clone)");
        Destroy(cashback);
      }
      
      // (13) It is determined that everything has ended because the Router(i.e., AdMob) may not return.
      EnableButton(true);
    }
    // ================================================================

    // Invoked when a state of button is changed.
    [System.Serializable]
    public class OnChangeButtonState : UnityEvent<ButtonState> {
    }

    // Invoked when a product purchase has been complete.
    [System.Serializable]
    public class OnPurchaseCompletedEvent : UnityEvent<Product> {
    }

    // Invoked when a product purchase has been failed.
    [System.Serializable]
    public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseManager.Error> {
    }
  }
}
