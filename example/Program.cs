/*
 * Runs the game from the console. It routes Unity log output to stdout, registers GameScene.Build
 * as the scene builder and loads "Game". It then reads one command per line until input ends or
 * "quit" is read. Run splits each line into a command word and the rest, and turns it into Host
 * calls that move the pointer, press UI, advance frames or print the hierarchy. Input commands end
 * with Host.Step, so the game sees them in a frame. An error from one command is printed and the
 * loop goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using StandIn;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Plays Unity's part: builds the scene "Game", runs the frames and reads typed commands, one a line.
/// </summary>
public static class Program
{
    public static int Main()
    {
        // Plain logs print as [log]; other types print as their lowercased name, e.g. [warning].
        Debug.Sink = (type, message) => Console.WriteLine(type == LogType.Log ? $"[log] {message}" : $"[{type.ToString().ToLowerInvariant()}] {message}");
        Host.SceneBuilder = GameScene.Build;
        // The device's clock runs on with the frames played: the start's time plus the seconds played.
        var started = DateTime.Now;
        // This is set before the scene loads, so every read of SystemTime.Now gives the start time
        // plus the seconds played; after "wait 5", it reads five seconds past the start.
        TalreLia.SystemTime.Now = () => started.AddSeconds(Time.realtimeSinceStartup);
        Host.LoadScene("Game");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0)
                continue;
            Console.WriteLine("> " + line);
            if (line == "quit")
                break;
            // A failing command, such as an unknown path or a bad number, only prints its message.
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        Application.Quit();
        return 0;
    }

    private static void Run(string line)
    {
        // Splitting at most once keeps the rest of the line whole, so paths with spaces reach arg
        // intact.
        var parts = line.Split(' ', 2);
        var arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "wait":
                // The invariant culture makes "0.5" parse the same on every machine.
                Host.RunSeconds(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "tap":
                Tap(Find(arg));
                break;
            case "drag":
                // Paths may hold spaces: the split is the first one where both halves name objects.
                var split = Enumerable.Range(1, Math.Max(arg.Length - 1, 0)).FirstOrDefault(i => arg[i] == ' '
                    && Host.FindPath(arg.Substring(0, i)) != null && Host.FindPath(arg.Substring(i + 1).Trim()) != null);
                // The range starts at 1, so 0 can only mean no split was found. For "A B C", i = 1
                // tries "A" and "B C", then i = 3 tries "A B" and "C".
                if (split == 0)
                    throw new ArgumentException("no objects at " + arg);
                Drag(ScreenPoint(Find(arg.Substring(0, split))), ScreenPoint(Find(arg.Substring(split + 1).Trim())));
                break;
            case "press":
                // Press and release act on UI only, with one frame each, so a press can stay held
                // across several commands.
                Host.PressUI(Find(arg));
                Host.Step();
                break;
            case "release":
                Host.ReleaseUI(Find(arg));
                Host.Step();
                break;
            case "show":
                // With no path, every active root is printed; with a path, only that object,
                // whether active or not.
                foreach (var root in arg.Length == 0 ? Host.Roots().Where(g => g.activeSelf) : new[] { Find(arg) })
                    Show(root.transform, 0);
                break;
            case "prefs":
                foreach (var pair in PlayerPrefs.All)
                    Console.WriteLine($"{pair.Key} = {pair.Value.ToString(Newtonsoft.Json.Formatting.None)}");
                break;
            case "load":
                UnityEngine.SceneManagement.SceneManager.LoadScene(arg);
                Host.Step();
                break;
            default:
                Console.WriteLine("commands: wait S, tap PATH, press PATH, release PATH, drag PATH TO, show [PATH], prefs, load SCENE, quit");
                break;
        }
    }

    private static GameObject Find(string path) => Host.FindPath(path) ?? throw new ArgumentException("no object at " + path);

    /// <summary>
    /// UI objects already hold screen positions because the canvas is placed in pixels. World
    /// objects are projected through the main camera.
    /// </summary>
    public static Vector2 ScreenPoint(GameObject go) =>
        go.transform is RectTransform ? (Vector2)go.transform.position : (Vector2)Camera.main.WorldToScreenPoint(go.transform.position);

    /// <summary>
    /// Press and release take one frame each. UI targets also get PressUI and ReleaseUI, while
    /// world targets get only the pointer.
    /// </summary>
    private static void Tap(GameObject go)
    {
        var point = ScreenPoint(go);
        Host.SetPointer(point, true);
        if (go.transform is RectTransform)
            Host.PressUI(go);
        Host.Step();
        Host.SetPointer(point, false);
        if (go.transform is RectTransform)
            Host.ReleaseUI(go);
        Host.Step();
    }

    /// <summary>The pointer pressed at a screen point, moved over some frames to another and released.</summary>
    public static void Drag(Vector2 start, Vector2 end)
    {
        // On move frame i, the pointer sits i/30 of the way along, so frame 15 is the midpoint.
        // Frame 30 lands on end, and the release takes one more frame: 32 steps in all.
        const int frames = 30;
        Host.SetPointer(start, true);
        Host.Step();
        for (int i = 1; i <= frames; i++)
        {
            Host.SetPointer(Vector2.Lerp(start, end, i / (float)frames), true);
            Host.Step();
        }
        Host.SetPointer(end, false);
        Host.Step();
    }

    private static void Show(Transform t, int depth)
    {
        var go = t.gameObject;
        // Only the first component that yields text is shown.
        var text = go.GetComponents<Component>().Select(TextOf).FirstOrDefault(s => s != null);
        var line = new string(' ', depth * 2) + go.name;
        if (text != null)
            line += $" \"{text}\"";
        var plug = go.GetComponent<Plug>();
        if (plug != null && plug.ConnectingSocket != null)
            line += " in " + plug.ConnectingSocket.name;
        if (go.GetComponent<NoBatteryObject>()?.IsPowerOn == true)
            line += " powered";
        var material = go.GetComponent<Renderer>()?.sharedMaterial;
        if (material != null)
            line += $" [{material.name}]";
        line += GameScene.Describe(go);
        Console.WriteLine(line);
        // The recursion skips inactive children and everything below them.
        foreach (Transform child in t)
            if (child.gameObject.activeSelf)
                Show(child, depth + 1);
    }

    /// <summary>
    /// UI Text is read directly, and a TMPro component through reflection on its text property. Any
    /// other component gives null.
    /// </summary>
    private static string TextOf(Component c) =>
        c is UnityEngine.UI.Text text ? text.text
        : c.GetType().Namespace == "TMPro" ? c.GetType().GetProperty("text")?.GetValue(c) as string
        : null;
}
