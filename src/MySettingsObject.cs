using SolroTix;
using UnityEngine;

/// <summary>
/// A settings asset loaded once from Resources/&lt;class name&gt; (an empty one when absent) and
/// initialised on first use.
/// </summary>
public abstract class MySettingsObject<T> : ScriptableObject where T : MySettingsObject<T>, IInitializable
{
    private static T instance;

    public bool IsInitialized { get; private set; }

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Resources.Load<T>(typeof(T).Name) ?? CreateInstance<T>();
                instance.Init();
                instance.IsInitialized = true;
            }
            return instance;
        }
    }
}
