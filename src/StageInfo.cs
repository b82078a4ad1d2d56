/// <summary>
/// What the stage shows of a plug skin: a taper stage, or the ids of its hole and light materials.
/// </summary>
[System.Serializable]
public class StageInfo
{
    public bool isTaper;

    public int HoleMaterialID;

    public int LightMaterialID;
}
