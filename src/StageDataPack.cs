using UnityEngine;

public class StageDataPack : ScriptableObject
{
    /// <summary>
    /// Stage order in this array sets the stage order; valid indices run from 0 to Count - 1.
    /// </summary>
    public StageData[] Stages;
    public int Count => Stages.Length;
}
