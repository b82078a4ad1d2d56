/*
 * Builds the store's objects on their own canvas and fills in two store assets loaded from
 * Resources. The canvas holds a purchase button, a restore button and a cross-promotion player.
 * The purchase button is set to the product id "no_ads", gets its title, description and price
 * labels, and is wired to a hidden failure message. The RateManager asset gets a rate dialog
 * prefab built here, and a sceneLoaded handler asks for that dialog on every load. The
 * CrossPromotionAdManager asset gets a list of three ad settings. Private serialized fields are
 * written by name through Host.SetField, so each string must match the component's field.
 */
using System.Linq;
using StandIn;
using TalreLia.CrossPromotion;
using TalreLia.Store.Purchase;
using TalreLia.Store.Rate;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// The store's part of the scene: the purchase and restore buttons, the rate dialog prefab on the
/// RateManager asset, and the cross promotion with its ad settings asset.
/// </summary>
public static partial class GameScene
{
    private static void BuildStore()
    {
        // A null parent makes the store canvas a scene root of its own, apart from the game's
        // Canvas.
        var canvas = Obj("StoreCanvas", null, typeof(RectTransform), typeof(Canvas));

        var purchase = Obj("PurchaseButton", canvas, typeof(RectTransform), typeof(Image), typeof(Button), typeof(PurchaseButton)).GetComponent<PurchaseButton>();
        Host.SetField(purchase, "unityProductId", "no_ads");
        // Each label's field name is its lowercased name plus "Label", e.g. "Price" gives
        // priceLabel. Each label's Text is a child of the button.
        foreach (var label in new[] { "Title", "Description", "Price" })
            Host.SetField(purchase, label.ToLowerInvariant() + "Label", Obj(label, purchase.gameObject, typeof(RectTransform), typeof(Text)).GetComponent<Text>());
        var failed = Hidden("PurchaseFailed", canvas, typeof(RectTransform), typeof(Text));
        failed.GetComponent<Text>().text = "Purchase failed";
        // Wired as in the inspector: the button's click buys; a failure shows the message.
        purchase.GetComponent<Button>().onClick.AddListener(purchase.OnClickPurchaseButton);
        // A new event replaces whatever the field held, so the listener below is the only one on
        // it.
        purchase.onPurchaseFailed = new PurchaseButton.OnPurchaseFailedEvent();
        // Any failure, whatever the product or error, only activates the message; nothing here
        // hides it again.
        purchase.onPurchaseFailed.AddListener((product, error) => failed.SetActive(true));

        var restore = Obj("RestoreButton", canvas, typeof(RectTransform), typeof(Image), typeof(Button), typeof(RestoreButton)).GetComponent<RestoreButton>();
        restore.GetComponent<Button>().onClick.AddListener(restore.OnClickButton);

        // The prefab is stored on the asset itself rather than on a scene object.
        Host.SetField(Resources.Load<RateManager>("RateManager"), "rateDialogPrefab", RateDialogPrefab());
        // The game asks for the rate dialog each time its scene starts; RateManager decides whether it shows.
        SceneManager.sceneLoaded -= AskForRating;
        SceneManager.sceneLoaded += AskForRating;

        var ads = ScriptableObject.CreateInstance<CrossPromotionAdSettings>();
        // The first entry carries this app's own identifier. Each title also names its clip, e.g.
        // "Rope Rescue trailer".
        ads.settings = new[] { ("Plug Puzzle", Application.identifier), ("Rope Rescue", "com.standin.rope"), ("Socket Quest", "com.standin.socket") }
            .Select(app => new CrossPromotionAdSetting
            {
                AppTitleText = app.Item1,
                AppIdentifier = app.Item2,
                VideoClip = new VideoClip { name = app.Item1 + " trailer" },
                AndroidImpressionLink = "https://track.example/" + app.Item2 + "?campaign=cross",
            }).ToList();
        // The built list is written into the manager asset's presetCrossPromotionAdSettings field.
        Host.SetField(Resources.Load<CrossPromotionAdManager>("CrossPromotionAdManager"), "presetCrossPromotionAdSettings", ads);
        var promotion = Obj("CrossPromotion", canvas, typeof(RectTransform), typeof(CanvasGroup), typeof(CrossPromotionAdPlayer));
        Host.SetField(promotion.GetComponent<CrossPromotionAdPlayer>(), "playOnStart", true);
        // One Video child holds the image, video player, UIVideoPlayer and button together; the
        // Title child holds the ad's text.
        Obj("Video", promotion, typeof(RectTransform), typeof(RawImage), typeof(VideoPlayer), typeof(UIVideoPlayer), typeof(Button));
        Obj("Title", promotion, typeof(RectTransform), typeof(Text));
    }

    /// <summary>
    /// The scene and mode are ignored: every load of any scene calls ShowRateDialog on the
    /// RateManager instance.
    /// </summary>
    private static void AskForRating(Scene scene, LoadSceneMode mode) => RateManager.Instance.ShowRateDialog();

    /// <summary>The dialog's canvas is hidden until Show; its first button is the background, its first text the title.</summary>
    private static GameObject RateDialogPrefab()
    {
        var root = Obj("RateDialog", null, typeof(RateDialog));
        // The root is deactivated before its children are added, so the whole prefab stays
        // inactive until something activates it.
        root.SetActive(false);
        var canvas = Hidden("Canvas", root, typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler));
        // The scaler uses a portrait reference resolution of 750 by 1334.
        canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(750, 1334);
        Obj("Background", canvas, typeof(RectTransform), typeof(Image), typeof(Button));
        Obj("Title", canvas, typeof(RectTransform), typeof(Text));
        // The stars are named Star1 to Star5, but their index fields run from 0 to 4.
        for (int i = 0; i < 5; i++)
        {
            var star = Obj("Star" + (i + 1), canvas, typeof(RectTransform), typeof(Image), typeof(RateStar)).GetComponent<RateStar>();
            Host.SetField(star, "index", i);
            Host.SetField(star, "image", star.GetComponent<Image>());
            Host.SetField(star, "onSprite", Resources.Load<Sprite>("StarOn"));
            Host.SetField(star, "offSprite", Resources.Load<Sprite>("StarOff"));
            // Each pointer event field gets an empty RateStarEvent, so none is null and none has
            // listeners.
            foreach (var pointerEvent in new[] { "onPointerDown", "onPointerEnter", "onPointerExit", "onPointerUp" })
                Host.SetField(star, pointerEvent, new RateStarEvent());
        }
        // The dialog is made an asset before it is returned and stored on the RateManager.
        Host.MakeAsset(root);
        return root;
    }
}
