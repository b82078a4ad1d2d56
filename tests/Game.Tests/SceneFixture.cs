using System;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on a fresh engine and an empty save folder, with the example's scene builder.</summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid()));
        Engine.Reset();
        Host.SceneBuilder = GameScene.Build;
    }

    protected static void Start(float seconds)
    {
        Host.LoadScene("Game");
        Host.RunSeconds(seconds);
    }

    protected static GameObject Find(string path) => Host.FindPath(path);

    protected static T Get<T>(string path) => Find(path).GetComponent<T>();

    protected static bool Shown(string path) => Find(path).activeInHierarchy;

    protected static string Text(string path) => Get<UnityEngine.UI.Text>(path).text;

    protected static Vector3 Position(string path) => Find(path).transform.position;

    /// <summary>The scene started on a saved level.</summary>
    protected static void StartAt(int level, float seconds = 3f)
    {
        Save("{\"StageLevel\":" + level + "}");
        Start(seconds);
    }

    /// <summary>The app started again on the same device: the saved prefs stay, the scene is built anew.</summary>
    protected static void Restart(float seconds = 1f)
    {
        Engine.Reset();
        Start(seconds);
    }

    protected static void Save(string json) => PlayerPrefs.SetString("SaveData", json);

    protected static SaveData Saved => JsonUtility.FromJson<SaveData>(PlayerPrefs.GetString("SaveData"));

    /// <summary>The example's drag: the pointer pressed on one object, moved over some frames to a screen point and released.</summary>
    protected static void Drag(string from, Vector2 to) => Program.Drag(Program.ScreenPoint(Find(from)), to);

    protected static void Drag(string from, string to) => Drag(from, Program.ScreenPoint(Find(to)));

    protected static void Tap(string path) => Tap(Find(path));

    protected static void Tap(GameObject target)
    {
        Host.PressUI(target);
        Host.Step();
        Host.ReleaseUI(target);
        Host.Step();
    }

    /// <summary>A settings asset loaded again at its next use.</summary>
    protected static void Renew<T>() where T : ScriptableObject, TalreLia.IInitializable =>
        typeof(TalreLia.SettingsObject<T>).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);

    public virtual void Dispose()
    {
        TalreLia.SystemTime.Now = () => DateTime.Now;
        Engine.Reset();
    }
}
