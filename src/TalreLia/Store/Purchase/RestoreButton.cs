/*
 * Runs a restore of earlier purchases through the PurchaseManager singleton and blocks repeat
 * clicks while a restore is running. Awake applies the configured ActionOnNonSupported policy.
 * Start and OnDestroy register and unregister the button with the manager, which calls
 * UpdateButton and EnableButton on it. EnableButton(true) makes the button interactable only when
 * the platform supports restore, no restore is running and the manager exists.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalreLia.Store.Purchase {
  [RequireComponent (typeof(Button))]
  public class RestoreButton : MonoBehaviour, IPurchaseButton {
    private Button _button = null;

    [SerializeField]
    protected ActionOnNonSupported actionOnNonSupported = ActionOnNonSupported.None;

    /// <summary>
    /// Set once in Awake from PurchaseManager.IsPlatformToRestore.
    /// </summary>
    protected bool isAvailableBySupported = false;
    /// <summary>
    /// True from the click until the restore reports success or failure.
    /// </summary>
    protected bool isAvailableByRestoring = false;
    protected bool isAvailableByManager = false;
    
    public enum ActionOnNonSupported {
      None = 0,
      DisableButtonInteractive = 1,
      DeactivateGameObject = 2,
      DestroyGameObject = 3,
    }

    protected Button button {
      get {
        if (_button == null)
          _button = GetComponent<Button>();
        return _button;
      }
    }

    /// <summary>
    /// Awake runs before Start, so a button that is deactivated here never reaches Start and never
    /// registers with the manager. A destroyed one also goes through OnDestroy.
    /// </summary>
    protected void Awake() {
      switch (actionOnNonSupported) {
        case ActionOnNonSupported.None:
          isAvailableBySupported = PurchaseManager.IsPlatformToRestore();
          break;
          
        case ActionOnNonSupported.DisableButtonInteractive:
          isAvailableBySupported = PurchaseManager.IsPlatformToRestore();

          button.interactable = isAvailableBySupported;
          break;
          
        case ActionOnNonSupported.DeactivateGameObject:
          isAvailableBySupported = PurchaseManager.IsPlatformToRestore();

          button.interactable = isAvailableBySupported;
          gameObject.SetActive (isAvailableBySupported);
          break;

        case ActionOnNonSupported.DestroyGameObject: 
          isAvailableBySupported = PurchaseManager.IsPlatformToRestore();

          button.interactable = isAvailableBySupported;
          if (!isAvailableBySupported) Destroy (gameObject);
          break;
      }
    }

    
    protected void Start() {
      PurchaseManager.Instance.AddButton(this);
    }

    protected void OnDestroy() {
      PurchaseManager.Instance.RemoveButton(this);
    }

    protected void UpdateAvailable() {
      // Any non-null manager counts as available.
      isAvailableByManager = PurchaseManager.Instance != null;
    }


    // ================================================================
    // * IPurchaseButton's implementation.
    public void UpdateButton () {
      UpdateAvailable();
      EnableButton(true);
    }

    /// <summary>
    /// The switch has only a default branch, so every policy behaves the same here: a false
    /// argument always wins, and true still needs all three flags.
    /// </summary>
    public void EnableButton (bool enable) {
      switch (actionOnNonSupported) {
        default:
          if (enable == false) {
            button.interactable = false;
            return;
          }

          button.interactable = (isAvailableBySupported && !isAvailableByRestoring && isAvailableByManager);
          break;
      }
    }
    // ================================================================


    // ================================================================
    // * Button Events
    public void OnClickButton() {
      // The restoring flag is set before disabling, so a later EnableButton(true) from the manager
      // cannot turn the button back on until a callback clears it.
      isAvailableByRestoring = true;
      EnableButton(false);
      // Both callbacks clear the flag and re-enable the button, so a success and a failure leave
      // the button in the same state.
      PurchaseManager.Instance.RestorePurchases(
        () => {
          isAvailableByRestoring = false;
          EnableButton(true);
        },
        (err) => {
          isAvailableByRestoring = false;
          EnableButton(true);
        }
      );
      
      // It is determined that everything has ended because the Router(i.e., AdMob) may not return..
      EnableButton(true);
    }
    // ================================================================
  }
}
