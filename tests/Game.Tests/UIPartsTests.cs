/*
 * Builds UI parts by hand or in the running scene and checks their behaviour as simulated time
 * passes. It covers button tap routing and tinting, press and show motion, image and text fades,
 * reward and gauge widgets, long press, grid sizing, the fading scene loader and its singleton
 * rule, the tutorial hand loop, dialogs, weighted picking, map-object tweens and spawner reuse.
 * Part keeps hand-built roots inactive, so Host.SetField can inject private fields before the
 * components wake. Each test activates its root only after this wiring. Host.RunSeconds and
 * Host.Step advance frames so tweens and coroutines progress.
 */
using System;
using System.Linq;
using Dralavel;
using SolroTix;
using StandIn;
using TalreLia.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UIPartsTests : SceneTest
{
    /// <summary>A UI object with the components under an inactive root, so fields are set before it wakes.</summary>
    private static GameObject Part(string name, GameObject parent, params Type[] types)
    {
        // The RectTransform is added first so UI components and the tests' RectTransform casts
        // find it.
        var go = new GameObject(name, typeof(RectTransform));
        // A child inherits inactivity from its inactive root, so only parentless objects are
        // deactivated. SetParent with false keeps local layout values rather than the world
        // position.
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        else
            go.SetActive(false);
        foreach (var type in types)
            go.AddComponent(type);
        return go;
    }

    [Fact]
    public void SkipButtonTapReachesItsListenersOnlyWhileShown()
    {
        Start(3f);
        var skip = Find("Canvas/InGamePanel/SkipButton");
        var button = skip.GetComponent<UGUIButton>();
        int listened = 0, clickEvents = 0;
        // A tap is checked on two routes: listeners added on the button and its OnClickEvent.
        // While the button is shown, one tap must reach each once and set IsTapped.
        button.AddListener(() => listened++);
        button.OnClickEvent.AddListener(() => clickEvents++);

        Tap(skip);
        Assert.Equal((1, 1), (listened, clickEvents));
        Assert.True(button.IsTapped);

        // In the Hidden state a tap is swallowed, so both counts stay at one.
        button.SetState(UGUIButton.State.Hidden);
        Tap(skip);
        Assert.Equal((1, 1), (listened, clickEvents));
    }

    [Fact]
    public void ItemViewerButtonsShownAsTheScreenWakesSettleInPlace()
    {
        Start(3f);
        // The skin icon opens the item viewer while its buttons are still showing. One second
        // later their slide must have ended exactly at anchored zero, not partway.
        Tap(Find("Canvas/InGamePanel/SkinIcon"));
        Host.RunSeconds(1f);
        Assert.Equal(Vector2.zero, ((RectTransform)Find("ItemViewer/DecideButton").transform).anchoredPosition);
    }

    [Fact]
    public void ButtonColourTintsItsPartsFromTheirOwnColoursAndFades()
    {
        var root = Part("Button", null, typeof(Image), typeof(UGUIButton));
        var surface = Part("Surface", root, typeof(UGUIImage)).GetComponent<UGUIImage>();
        var label = Part("Label", root, typeof(UGUITextPro)).GetComponent<UGUITextPro>();
        surface.Color = new Color(1f, 0.5f, 0f, 1f);
        label.Color = new Color(0.2f, 0.4f, 1f, 1f);
        var button = root.GetComponent<UGUIButton>();
        // Only the surface is injected, yet the label is tinted too.
        Host.SetField(button, "surfaceImage", surface);
        root.SetActive(true);

        // Each part's own colour is multiplied channel by channel by the button colour. The
        // surface (1, 0.5, 0) times 0.5 gives (0.5, 0.25, 0), and the label (0.2, 0.4, 1) gives
        // (0.1, 0.2, 0.5). Alpha 1 times 1 stays 1.
        button.Color = new Color(0.5f, 0.5f, 0.5f, 1f);
        Assert.Equal(new Color(0.5f, 0.25f, 0f, 1f), surface.Color);
        Assert.Equal(new Color(0.1f, 0.2f, 0.5f, 1f), label.Color);

        // The fade changes only alpha: midway it lies between the bounds, and after the full 0.5 s
        // it is exactly zero. The text set here still reads back through Message.
        label.text.text = "x5";
        label.DOFade(0f, 0.5f);
        Host.RunSeconds(0.25f);
        Assert.InRange(label.Alpha, 0.1f, 0.9f);
        Host.RunSeconds(0.3f);
        Assert.Equal(0f, label.Alpha);
        Assert.Equal("x5", label.Message.text);
    }

    [Fact]
    public void Button3DPressedAgainMidPressSettlesItsFaceBackInPlace()
    {
        var root = Part("Button", null, typeof(Image), typeof(UGUIButton3D));
        var face = Part("Face", root, typeof(UGUIImage)).GetComponent<UGUIImage>();
        Host.SetField(root.GetComponent<UGUIButton3D>(), "buttonImage", face);
        root.SetActive(true);

        // The second tap lands 0.25 s into the first press. After both finish, the face must rest
        // at local zero rather than keep an offset from the overlap.
        Tap(root);
        Host.RunSeconds(0.25f);
        Tap(root);
        Host.RunSeconds(0.6f);
        Assert.Equal(Vector3.zero, face.RectTransform.localPosition);
    }

    /// <summary>
    /// Builds a ButtonParts with face and shadow ImageParts injected before activation. The face is
    /// returned for the colour checks.
    /// </summary>
    private static ButtonParts ButtonParts(out ImageParts face)
    {
        var root = Part("Button", null, typeof(ButtonParts));
        face = Part("Face", root, typeof(ImageParts)).GetComponent<ImageParts>();
        var shadow = Part("Shadow", root, typeof(ImageParts)).GetComponent<ImageParts>();
        var button = root.GetComponent<ButtonParts>();
        Host.SetField(button, "buttonImage", face);
        Host.SetField(button, "shadowImage", shadow);
        root.SetActive(true);
        return button;
    }

    [Fact]
    public void ButtonPartsClickReachesItsEventOnceWhenSetSo()
    {
        var button = ButtonParts(out _);
        int clicks = 0;
        // Two taps reach the handler twice. After EnableOnlyOnce is set on a button that has
        // already been clicked, a further tap adds nothing.
        button.ResistEvent(() => clicks++);

        Tap(button.gameObject);
        Tap(button.gameObject);
        Assert.Equal(2, clicks);

        button.EnableOnlyOnce();
        Tap(button.gameObject);
        Assert.Equal(2, clicks);
    }

    [Fact]
    public void ButtonPartsShowRisesThenSettlesAndColoursItsFaceAndShadow()
    {
        var button = ButtonParts(out var face);
        var rect = (RectTransform)button.transform;

        // Show first rises above rest (y is positive at 0.2 s) and then settles exactly at zero by
        // 0.4 s. Hide drops the button to (0, -100) and clears the image alpha within 0.25 s.
        button.Show();
        Host.RunSeconds(0.2f);
        Assert.True(rect.anchoredPosition.y > 0f);
        Host.RunSeconds(0.2f);
        Assert.Equal(Vector2.zero, rect.anchoredPosition);

        button.Hide();
        Host.RunSeconds(0.25f);
        Assert.Equal(new Vector2(0f, -100f), rect.anchoredPosition);
        Assert.Equal(0f, button.MyImage.color.a);

        // ChangeColor gives the face the colour itself and the shadow a darker shade: 0.6 yields
        // 0.5 on the shadow.
        button.ChangeColor(new Color(0.6f, 0.6f, 0.6f, 1f));
        Host.RunSeconds(0.25f);
        Assert.Equal(new Color(0.6f, 0.6f, 0.6f, 1f), face.MyImage.color);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), button.transform.Find("Shadow").GetComponent<Image>().color);
    }

    [Fact]
    public void ImagePartsHideShowAndFadeAlongTheirCurve()
    {
        var go = Part("Image", null, typeof(ImageParts));
        var parts = go.GetComponent<ImageParts>();
        // A linear 0-to-1 curve makes fade progress follow time. Halfway through 0.5 s, red is
        // near midway between white's 1 and black's 0, and the callback runs only at the end.
        Host.SetField(parts, "imageColorCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
        go.SetActive(true);

        // Hide and Show set alpha at once, with no wait.
        parts.Hide();
        Assert.Equal(0f, parts.MyImage.color.a);
        parts.Show();
        Assert.Equal(1f, parts.MyImage.color.a);

        bool finished = false;
        parts.ChangeColor(Color.white, Color.black, 0.5f, () => finished = true);
        Host.RunSeconds(0.25f);
        Assert.InRange(parts.MyImage.color.r, 0.4f, 0.6f);
        Host.RunSeconds(0.3f);
        Assert.Equal(Color.black, parts.MyImage.color);
        Assert.True(finished);
    }

    [Fact]
    public void TextPartsShowTheirTextAndFadeToAColour()
    {
        var go = Part("Coins", null, typeof(TextParts));
        go.SetActive(true);
        var parts = go.GetComponent<TextParts>();
        var text = go.GetComponent<Text>();

        // Hide disables the Text component, not the object. Show with a string sets the text and
        // enables it again, and ChangeTextColor reaches red within its 0.5 s.
        parts.UpdateText("12");
        Assert.Equal("12", text.text);
        parts.Hide();
        Assert.False(text.enabled);
        parts.Show("13");
        Assert.Equal(("13", true), (text.text, text.enabled));

        parts.ChangeTextColor(Color.red, 0.5f);
        Host.RunSeconds(0.6f);
        Assert.Equal(Color.red, text.color);
    }

    [Fact]
    public void RewardButtonTakesClicksOnceARewardedAdHasLoaded()
    {
        // The scene is started so that a rewarded ad can load for the button.
        Start(0f);
        var root = Part("Reward", null, typeof(CanvasGroup), typeof(RewardButton));
        var loading = Part("Loading", root);
        var movie = Part("Movie", root);
        var button = root.GetComponent<RewardButton>();
        Host.SetField(button, "loadingIndicatorIcon", loading.transform);
        Host.SetField(button, "movieIcon", movie.transform);

        // While loading, only the loading icon shows and the group takes no input. Once an ad has
        // loaded within 1.5 s, the movie icon replaces it and clicks are enabled.
        button.Activate();
        Assert.True(loading.activeSelf);
        Assert.False(root.GetComponent<CanvasGroup>().interactable);

        Host.RunSeconds(1.5f);
        Assert.False(loading.activeSelf);
        Assert.True(movie.activeSelf);
        Assert.True(root.GetComponent<CanvasGroup>().interactable);
    }

    [Fact]
    public void GaugeDrawsItsRatioAndLabel()
    {
        // The bar width is the ratio times the 400-wide frame: 0.25 gives 100. A ratio of 1.3 is
        // held to the full 400 rather than 520.
        var frame = Part("Frame", null);
        ((RectTransform)frame.transform).sizeDelta = new Vector2(400f, 40f);
        var gauge = Part("Gauge", frame, typeof(Gauge)).GetComponent<Gauge>();
        var bar = Part("Bar", gauge.gameObject);
        var label = Part("Label", gauge.gameObject, typeof(Text));
        Host.SetField(gauge, "bar", bar.transform);
        Host.SetField(gauge, "label", label.GetComponent<Text>());
        frame.SetActive(true);

        gauge.SetRatio(0.25f);
        gauge.SetLabel("25%");
        Host.Step();
        Assert.Equal(100f, ((RectTransform)bar.transform).sizeDelta.x);
        Assert.Equal("25%", label.GetComponent<Text>().text);

        gauge.SetRatio(1.3f);
        Host.Step();
        Assert.Equal(400f, ((RectTransform)bar.transform).sizeDelta.x);
    }

    [Fact]
    public void LongPressFiresAfterAHoldOnceAndNotOnAShortPress()
    {
        var go = Part("Skin", null, typeof(LongPressButton));
        go.SetActive(true);
        int fired = 0;
        go.GetComponent<LongPressButton>().onLongPress.AddListener(() => fired++);

        // A 0.3 s hold released early fires nothing. A 1.5 s hold without release fires exactly
        // once, not once per frame after the threshold.
        Host.PressUI(go);
        Host.RunSeconds(0.3f);
        Host.ReleaseUI(go);
        Host.Step();
        Assert.Equal(0, fired);

        Host.PressUI(go);
        Host.RunSeconds(1.5f);
        Assert.Equal(1, fired);
    }

    [Fact]
    public void GridSizesItsCellsToShareItsWidth()
    {
        // The cell width is (660 - 10 - 10 - 2 × 20) / 3 = 200. The height is scaled with it to
        // keep the 100:50 shape, giving 100.
        var go = Part("Grid", null, typeof(ResizedGridLayoutGroup));
        ((RectTransform)go.transform).sizeDelta = new Vector2(660f, 1000f);
        var grid = go.GetComponent<ResizedGridLayoutGroup>();
        grid.padding = new RectOffset { left = 10, right = 10 };
        grid.spacing = new Vector2(20f, 20f);
        grid.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
        grid.constraintCount = 3;
        grid.cellSize = new Vector2(100f, 50f);
        var cell = Part("Cell", go);
        go.SetActive(true);

        // Forcing the layout pass now both resizes cellSize and lays out the child at the new
        // size.
        LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)go.transform);
        Assert.Equal(200f, grid.cellSize.x, 3);
        Assert.Equal(100f, grid.cellSize.y, 3);
        Assert.Equal(grid.cellSize, ((RectTransform)cell.transform).sizeDelta);
    }

    [Fact]
    public void SceneChangeFadesInBuildsTheNewSceneAndFadesOut()
    {
        Start(0f);
        var root = Part("Fade", null, typeof(LoadSceneManager));
        var panel = Part("Panel", root, typeof(Image)).GetComponent<Image>();
        panel.color = new Color(0f, 0f, 0f, 0f);
        var manager = root.GetComponent<LoadSceneManager>();
        Host.SetField(manager, "panel", panel);
        Host.SetField(manager, "dontDestroyOnLoad", true);
        root.SetActive(true);
        var oldCanvas = Find("Canvas");

        // The panel fades to black over 1 s, the scene loads, and then the panel fades back. At
        // 0.5 s alpha is near half and the old canvas still exists. By 1.1 s the old canvas is
        // destroyed, the new scene's canvas exists, and the kept manager is still Instance.
        manager.LoadScene("Game", Color.black, 1f);
        Host.RunSeconds(0.5f);
        Assert.True(panel.gameObject.activeSelf);
        Assert.InRange(panel.color.a, 0.4f, 0.6f);
        Assert.True(oldCanvas != null);

        Host.RunSeconds(0.6f);
        Assert.True(oldCanvas == null);
        Assert.NotNull(Find("Canvas/InGamePanel/StageText"));
        Assert.Same(manager, LoadSceneManager.Instance);
        Assert.True(panel.color.a > 0.8f);

        var newCanvas = Find("Canvas");
        // A call made while the previous transition is still fading back does not reload: 1.1 s
        // later the same Canvas remains, and the panel has hidden with alpha 0.
        manager.LoadScene("Game", Color.black, 1f);
        Host.RunSeconds(1.1f);
        Assert.Same(newCanvas, Find("Canvas"));
        Assert.False(panel.gameObject.activeSelf);
        Assert.Equal(0f, panel.color.a);

        bool hidden = false;
        // The async load with null for its third argument must keep the panel active through all
        // 90 stepped frames while it replaces the canvas.
        manager.LoadSceneAsync("Game", Color.black, null, 1f);
        // hidden records whether the panel was inactive on any frame checked, and each step runs
        // after its check.
        for (int i = 0; i < 90; i++, Host.Step())
            hidden |= !panel.gameObject.activeSelf;
        Assert.False(hidden);
        Assert.NotSame(newCanvas, Find("Canvas"));
    }

    [Fact]
    public void AKeptSingletonsLaterCopyIsDestroyed()
    {
        // Both managers are marked dontDestroyOnLoad. The first to wake stays as Instance, and the
        // later copy is destroyed within one step, so Unity's == null comparison turns true.
        var kept = Part("Fade", null, typeof(LoadSceneManager));
        Host.SetField(kept.GetComponent<LoadSceneManager>(), "dontDestroyOnLoad", true);
        kept.SetActive(true);
        var copy = Part("Fade2", null, typeof(LoadSceneManager));
        Host.SetField(copy.GetComponent<LoadSceneManager>(), "dontDestroyOnLoad", true);
        copy.SetActive(true);
        Host.Step();

        Assert.True(copy == null);
        Assert.Same(kept.GetComponent<LoadSceneManager>(), LoadSceneManager.Instance);
    }

    [Fact]
    public void TutorialPanelLoopsTheDragHand()
    {
        var root = Part("Tutorial", null, typeof(TutorialPanel));
        var hand = Part("Hand", root, typeof(HandImage));
        Host.SetField(root.GetComponent<TutorialPanel>(), "handImage", hand.GetComponent<HandImage>());
        // The sprites are indexed by HandImageType, and the dragging one must show while the hand
        // is held at the start.
        var sprites = new[] { new Sprite(), new Sprite() };
        Host.SetField(hand.GetComponent<HandImage>(), "sprites", sprites);
        root.SetActive(true);
        var rect = (RectTransform)hand.transform;
        Vector3 from = new Vector3(100f, 200f), to = new Vector3(300f, 200f);

        // At 1.5 s the hand sits at from with the dragging sprite. At 2.6 s it is partway toward
        // to, and at 3.2 s it is back at from. The loop then repeats until StopTutorial freezes
        // the hand where it is.
        TutorialPanel.Instance.ShowDragTutorial(from, to);
        Host.RunSeconds(1.5f);
        Assert.Equal((Vector2)from, rect.anchoredPosition);
        Assert.Same(sprites[(int)HandImageType.Dragging], hand.GetComponent<Image>().sprite);
        Host.RunSeconds(1.1f);
        Assert.InRange(rect.anchoredPosition.x, 150f, 250f);
        Host.RunSeconds(0.6f);
        Assert.Equal((Vector2)from, rect.anchoredPosition);
        Host.RunSeconds(1.5f);
        Assert.InRange(rect.anchoredPosition.x, 150f, 250f);

        TutorialPanel.Instance.StopTutorial();
        var stopped = rect.anchoredPosition;
        Host.RunSeconds(0.5f);
        Assert.Equal(stopped, rect.anchoredPosition);
    }

    [Fact]
    public void MessageDialogShowsTitleAndMessage()
    {
        var root = Part("Dialog", null, typeof(MessageDialog));
        var title = Part("Title", root, typeof(UGUITextUnity));
        var message = Part("Message", root, typeof(UGUITextPro));
        var dialog = root.GetComponent<MessageDialog>();
        Host.SetField(dialog, "title", title.GetComponent<UGUITextUnity>());
        Host.SetField(dialog, "message", message.GetComponent<UGUITextPro>());

        dialog.Init("Oops", "No network");
        // Show activates the inactive root. The title lands in a Text and the message in a
        // TextMeshProUGUI, and Hide deactivates the root again.
        dialog.Show();
        Assert.True(root.activeSelf);
        Assert.Equal("Oops", title.GetComponent<Text>().text);
        Assert.Equal("No network", message.GetComponent<TMPro.TextMeshProUGUI>().text);
        dialog.Hide();
        Assert.False(root.activeSelf);
    }

    [Fact]
    public void WeightedTablePicksByWeight()
    {
        // Weights 1, 3 and 0 give shares of 1/4 and 3/4. About 75% of 4000 seeded picks are
        // therefore skin, and the zero-weight entry never appears. SetPriorityArray then replaces
        // the weights by position, leaving none as the only weighted entry.
        var table = new WeightedTable<string>(new[]
        {
            new WeightedTableElement<string> { Data = "coin", Priority = 1 },
            new WeightedTableElement<string> { Data = "skin", Priority = 3 },
            new WeightedTableElement<string> { Data = "none", Priority = 0 },
        });
        var random = new UnityRandom(7);
        var picks = Enumerable.Range(0, 4000).Select(_ => table.GetData(random)).ToList();
        Assert.DoesNotContain("none", picks);
        Assert.InRange(picks.Count(p => p == "skin") / 4000f, 0.72f, 0.78f);

        table.SetPriorityArray(new[] { 0, 0, 5 });
        Assert.Equal("none", table.GetData());
    }

    [Fact]
    public void MapObjectMovesScalesAndTurnsToItsTargets()
    {
        var go = new GameObject("Car");
        var map = go.AddComponent<MapObject>();
        bool arrived = false;

        // All three tweens last 1 s. At 0.5 s x is near 5 and the callback has not run. By 1.1 s
        // position, scale and y rotation have reached their targets and the callback has run.
        map.MoveWorldPos(new Vector3(10f, 0f, 0f), 1f, () => arrived = true);
        map.ChangeScale(Vector3.one * 2f, 1f);
        map.UpdateLocalRotation(new Vector3(0f, 90f, 0f), 1f);
        Host.RunSeconds(0.5f);
        Assert.InRange(map.MyWorldPos.x, 4f, 6f);
        Assert.False(arrived);
        Host.RunSeconds(0.6f);
        Assert.Equal(new Vector3(10f, 0f, 0f), map.MyWorldPos);
        Assert.Equal(Vector3.one * 2f, map.MyScale);
        Assert.Equal(90f, map.MyLocalRotation.y, 3);
        Assert.True(arrived);

        map.Activate();
        Assert.True(map.IsActive);
        // Deactivate clears both IsActive and the GameObject's active flag.
        map.Deactivate();
        Assert.False(go.activeSelf || map.IsActive);
    }

    [Fact]
    public void SpawnerReusesARemovedObject()
    {
        // The prefab is made inactive and handed to Host.MakeAsset before it is injected into the
        // spawner, which is itself built inactive.
        var prefab = new GameObject("Coin");
        prefab.SetActive(false);
        Host.MakeAsset(prefab);
        var go = new GameObject("Spawner");
        go.SetActive(false);
        var spawner = go.AddComponent<Spawner>();
        Host.SetField(spawner, "prefab", prefab);
        go.SetActive(true);

        var first = spawner.Spawn(new Vector3(1f, 2f, 3f));
        Assert.True(first.gameObject.activeSelf);
        Assert.Equal(new Vector3(1f, 2f, 3f), first.position);
        // Remove keeps the object for reuse: the active count falls to 0, and the next Spawn
        // returns the same transform. A second Spawn must create a new object, bringing the count
        // to 2.
        spawner.Remove(first.gameObject);
        Assert.Equal(0, spawner.GetCountOfCurrentActivateObj());

        Assert.Same(first, spawner.Spawn());
        var second = spawner.Spawn();
        Assert.NotSame(first, second);
        Assert.Equal(2, spawner.GetCountOfCurrentActivateObj());
    }
}
