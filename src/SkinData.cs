/// <summary>
/// The current skin of a skin group: its id and colour variant, saved by SkinDataManager.
/// </summary>
[System.Serializable]
public class SkinData
{
    public int skinId;

    public int colorId;
}
