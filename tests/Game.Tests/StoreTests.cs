/*
 * Exercises the store layer in the running scene. It covers the remove-ads button against a store
 * that declines, a bought product surviving a restart, and receipt validation. It also covers the
 * rate dialog's schedule and star handling, and the cross-promotion panel's rotation and install
 * check. Every test begins from RenewStore, which renews the settings singletons and clears the
 * adapter's static store connection and the Resources cache, so no test sees another's state.
 * RestartAndStart resets Engine before renewing and starting again, which serves as a second
 * launch.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using StandIn;
using TalreLia.CrossPromotion;
using TalreLia.Store.Purchase;
using TalreLia.Store.Purchase.Adapters;
using TalreLia.Store.Rate;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;
using Product = TalreLia.Store.Purchase.Product;

public class StoreTests : SceneTest
{
    /// <summary>
    /// These flags reach private members whether static or instance: adapter statics, the Resources
    /// cache and fields of settings assets.
    /// </summary>
    private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

    /// <summary>
    /// xUnit creates a new instance for each test, so this constructor renews the store before
    /// every test.
    /// </summary>
    public StoreTests() => RenewStore();

    /// <summary>A new run of the app: the settings assets and the store connection load again.</summary>
    private static void RenewStore()
    {
        Renew<PurchaseManager>();
        Renew<RateManager>();
        Renew<CrossPromotionAdManager>();
        // Nulling the controller and extension provider makes the next Start connect to the store
        // again instead of reusing an earlier test's connection. Emptying Resources' loaded map
        // then makes assets load anew, so edits such as the cross-promotion settings change below
        // do not leak.
        foreach (var name in new[] { "storeController", "storeExtensionProvider" })
            typeof(UnityIapPurchaseAdapter).GetField(name, Hidden).SetValue(null, null);
        ((IDictionary)typeof(Resources).GetField("loaded", Hidden).GetValue(null)).Clear();
    }

    private static void RestartAndStart()
    {
        // The order matters: reset, then renew, then Start. The saved purchase record must survive
        // this sequence, because the restart test depends on it.
        Engine.Reset();
        RenewStore();
        Start(0.1f);
    }

    [Fact]
    public void PurchaseIsDeclinedByTheStoreAndNothingIsBoughtOrRestored()
    {
        Start(0.1f);
        var button = Find("StoreCanvas/PurchaseButton");
        Assert.Equal("Remove Ads", Text("StoreCanvas/PurchaseButton/Title"));
        Assert.Equal("$2.99", Text("StoreCanvas/PurchaseButton/Price"));
        Assert.True(button.GetComponent<Button>().interactable);

        // The store declines this purchase. The button enters Error, the failure panel shows, and
        // the button stays tappable so the purchase can be retried.
        Tap("StoreCanvas/PurchaseButton");

        Assert.Equal(PurchaseButton.ButtonState.Error, button.GetComponent<PurchaseButton>().State);
        Assert.True(Find("StoreCanvas/PurchaseFailed").activeSelf);
        Assert.True(button.GetComponent<Button>().interactable);

        // A restore with nothing bought leaves the restore button usable, records no no_ads
        // purchase and writes nothing under PurchaseDataKey.
        Tap("StoreCanvas/RestoreButton");

        Assert.True(Find("StoreCanvas/RestoreButton").GetComponent<Button>().interactable);
        Assert.False(PurchaseManager.Instance.IsPurchased("no_ads"));
        Assert.False(PlayerPrefs.HasKey("PurchaseDataKey"));
    }

    [Fact]
    public void AProductSavedAsBoughtShowsPurchasedAfterARestart()
    {
        Start(0.1f);
        var manager = PurchaseManager.Instance;
        // Registering directly skips the store flow. The record must be persisted, so that after
        // the restart the button reads Purchased and is disabled.
        manager.RegisterPurchasedProduct(manager.GetProductInstance("no_ads"));

        RestartAndStart();

        var button = Find("StoreCanvas/PurchaseButton");
        Assert.Equal(PurchaseButton.ButtonState.Purchased, button.GetComponent<PurchaseButton>().State);
        Assert.False(button.GetComponent<Button>().interactable);
    }

    /// <summary>
    /// A product whose receipt is fixed at construction, where null makes HasReceipt false. Its id,
    /// definition and transaction are constant, so only the receipt differs between cases.
    /// </summary>
    private sealed class ReceiptProduct : Product
    {
        private readonly string receipt;

        public ReceiptProduct(string receipt)
        {
            this.receipt = receipt;
            StoreSpecificId = "no_ads";
        }

        public override ProductDefinition GetDefinition() => new ProductDefinition("no_ads", "no_ads", ProductType.NonConsumable);
        public override ProductMetadata GetMetadata() => null;
        public override bool IsAvailableToPurchase() => true;
        public override bool HasReceipt() => receipt != null;
        public override string GetTransactionID() => "GPA.1";
        public override string GetReceipt() => receipt;
    }

    /// <summary>
    /// Wraps a payload in the UnityReceipt JSON envelope with the given store name and the same
    /// transaction id that ReceiptProduct reports.
    /// </summary>
    private static string Receipt(string store, string payload) =>
        JsonUtility.ToJson(new UnityReceipt { Store = store, TransactionID = "GPA.1", Payload = payload });

    [Fact]
    public void ReceiptCheckRefusesAReceiptItCannotVerifyWhateverItsFormOrStore()
    {
        var manager = PurchaseManager.Instance;
        var googlePayload = JsonUtility.ToJson(new GooglePayload { json = "{\"productId\":\"no_ads\"}", signature = "c2lnbmF0dXJl" });

        // A product with no receipt passes. A well-formed store receipt whose signature cannot be
        // verified is refused.
        Assert.True(manager.IsValidProduct(new ReceiptProduct(null)));
        Assert.False(manager.IsValidProduct(new ReceiptProduct(Receipt("GooglePlay", googlePayload))));
    }

    [Fact]
    public void RateDialogShowsAtTheThirdStartAndFiveStarsOpenTheStorePageOnce()
    {
        Start(0.1f);
        // Each scene load counts as a start, with Start being the first. The dialog is absent on
        // the second load and appears only after the third.
        Host.LoadScene("Game");
        Assert.Null(Find("RateDialog(Clone)"));
        Host.LoadScene("Game");
        Host.RunSeconds(0.1f);
        Assert.True(Find("RateDialog(Clone)/Canvas").activeSelf);

        // Five stars open the store review page and close the dialog. After that, neither another
        // load nor a full restart brings the dialog back.
        Tap("RateDialog(Clone)/Canvas/Star5");
        Host.RunSeconds(0.5f);

        Assert.StartsWith("itms-apps://", Application.OpenedUrls.Last());
        Assert.False(Find("RateDialog(Clone)/Canvas").activeSelf);
        Host.LoadScene("Game");
        Assert.False(Find("RateDialog(Clone)/Canvas").activeSelf);
        RestartAndStart();
        Assert.Null(Find("RateDialog(Clone)"));
    }

    [Fact]
    public void TheFourthStarScoresFourForTheReviewWhileThreeAsksForMail()
    {
        Start(0.1f);
        var rate = RateManager.Instance;
        // ShowRateDialog advances the same start count. The first call after Start returns false
        // and the next returns true, matching the third-start rule.
        Assert.False(rate.ShowRateDialog());
        Assert.True(rate.ShowRateDialog());

        // Four stars set RateScore to 4, light stars up to the fourth only, and still open the
        // review page. Rate(3) opens a mail link instead, and once rated the dialog is not offered
        // again.
        Tap("RateDialog(Clone)/Canvas/Star4");
        Assert.Equal(4, rate.RateScore);
        Assert.Equal(("StarOn", "StarOff"), (Get<Image>("RateDialog(Clone)/Canvas/Star4").sprite.name, Get<Image>("RateDialog(Clone)/Canvas/Star5").sprite.name));
        Assert.StartsWith("itms-apps://", Application.OpenedUrls.Last());

        rate.Rate(3);
        Assert.StartsWith("mailto:", Application.OpenedUrls.Last());
        Assert.False(rate.ShowRateDialog());
    }

    [Fact]
    public void PostponedDialogHidesAndWaitsForItsInterval()
    {
        Start(0.1f);
        RateManager.Instance.ShowRateDialog();
        RateManager.Instance.ShowRateDialog();

        // Tapping the backdrop postpones the dialog. The canvas hides, and the next ShowRateDialog
        // returns false until the interval has passed.
        Tap("RateDialog(Clone)/Canvas/Background");

        Assert.False(Find("RateDialog(Clone)/Canvas").activeSelf);
        Assert.False(RateManager.Instance.ShowRateDialog());
    }

    [Fact]
    public void CrossPromotionShowsItsAdsInTurnAndATapOpensItsLink()
    {
        // Clearing the recorded requests ensures that the play_success report asserted below comes
        // from this Start.
        UnityWebRequest.Sent.Clear();
        Start(0.5f);
        var video = Find("StoreCanvas/CrossPromotion/Video").GetComponent<VideoPlayer>();
        Assert.Equal(1f, Find("StoreCanvas/CrossPromotion").GetComponent<CanvasGroup>().alpha);
        Assert.Equal("Rope Rescue", Text("StoreCanvas/CrossPromotion/Title"));
        Assert.True(video.isPlaying);
        Assert.Equal("Rope Rescue trailer", video.clip.name);
        Assert.Contains("https://track.example/com.standin.rope?campaign=cross&v=play_success", UnityWebRequest.Sent);

        Tap("StoreCanvas/CrossPromotion/Video");
        Assert.StartsWith("https://track.example/com.standin.rope?campaign=cross&gdid=0&v=click", Application.OpenedUrls.Last());

        // Each scene load moves to the next ad and wraps around. With two ads, the second load
        // returns to the first.
        Host.LoadScene("Game");
        Host.RunSeconds(0.5f);
        Assert.Equal("Socket Quest", Text("StoreCanvas/CrossPromotion/Title"));
        Host.LoadScene("Game");
        Host.RunSeconds(0.5f);
        Assert.Equal("Rope Rescue", Text("StoreCanvas/CrossPromotion/Title"));
    }

    [Fact]
    public void WhenEveryAdvertisedAppIsInstalledThePromotionStaysHidden()
    {
        Start(0f);
        var asset = Resources.Load<CrossPromotionAdManager>("CrossPromotionAdManager");
        var ads = (CrossPromotionAdSettings)typeof(CrossPromotionAdManager).GetField("presetCrossPromotionAdSettings", Hidden).GetValue(asset);
        // Giving every ad this app's own identifier makes each advertised app count as installed.
        // No ad is eligible, so the group stays transparent and no video plays.
        ads.settings.ForEach(ad => ad.AppIdentifier = Application.identifier);
        Host.RunSeconds(0.5f);

        Assert.Equal(0f, Find("StoreCanvas/CrossPromotion").GetComponent<CanvasGroup>().alpha);
        Assert.False(Find("StoreCanvas/CrossPromotion/Video").GetComponent<VideoPlayer>().isPlaying);
    }
}
