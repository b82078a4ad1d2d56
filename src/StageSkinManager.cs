using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage skins, read from Resources/StageSkins.
/// </summary>
public class StageSkinManager
{
    private readonly List<StageSkinResources> skins = JsonUtility.FromJson<SkinList>(Resources.Load<TextAsset>("StageSkins").text).skins;

    public IEnumerable<StageSkinResources> AvailableSkin => skins;

    /// <summary>
    /// A negative index counts from the end: -1 is the last skin.
    /// </summary>
    public StageSkinResources ResourceFromList(int index)
    {
        return skins[index < 0 ? skins.Count + index : index];
    }

    public StageSkinResources Resource(string id)
    {
        return skins.Find(skin => skin.defaultInfo.ID == id);
    }

    [System.Serializable]
    private class SkinList
    {
        public List<StageSkinResources> skins;
    }
}
