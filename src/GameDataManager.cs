using UnityEngine;

/// <summary>
/// Holds the save data and the phone skins. The save is read from PlayerPrefs on first use.
/// </summary>
public class GameDataManager : MonoBehaviour
{
    private const string SaveKey = "SaveData";

    private static GameDataManager _instance;

    public static GameDataManager instance
    {
        get
        {
            // StageFacade reads the save in its Awake, which may run before this object's Awake.
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameDataManager>();
                _instance.Load();
            }
            return _instance;
        }
    }

    [System.NonSerialized]
    public SaveData saveData;

    public SkinDataSet skinDataSet;

    private void Load()
    {
        saveData = PlayerPrefs.HasKey(SaveKey)
            ? JsonUtility.FromJson<SaveData>(PlayerPrefs.GetString(SaveKey))
            : new SaveData();
    }

    public int GetCoin()
    {
        return saveData.Coin;
    }

    public void SetCoin(int coin)
    {
        saveData.Coin = coin;
    }

    public void Save()
    {
        PlayerPrefs.SetString(SaveKey, JsonUtility.ToJson(saveData));
        PlayerPrefs.Save();
    }

    [System.Serializable]
    public class SkinDataSet
    {
        // Indexed by skin id; id 0 is the default phone.
        public PhoneSkin[] skins;

        public PhoneSkin GetSkin(int id)
        {
            return skins[id];
        }
    }
}
