using UnityEngine;

public class StageDataPack : ScriptableObject
{
    /// <summary>
    /// Stage order in this array sets the stage order; valid indices run from 0 to Count - 1.
    /// </summary>
    public StageData[] Stages;
    public int Count => Stages.Length;

    // Floor renderers of each table, by table number.
    public FloorTable[] Tables;

    // Model groups of the stage, one set per block of ten levels.
    public ModelSet[] Models;

    public Renderer[] GetTable(int tableIndex)
    {
        return Tables[tableIndex].Floors;
    }

    public StageData GetStageData(int level, int index)
    {
        return Stages[EntryIndex(level, index, Stages.Length)];
    }

    public Transform[][] GetStageModels(int level, int index)
    {
        return System.Array.ConvertAll(Models[EntryIndex(level, index, Models.Length)].Groups, group => group.Models);
    }

    // index is the level's place in the stage table; a level not listed there (-1) takes its block of ten.
    private int EntryIndex(int level, int index, int count)
    {
        return index >= 0 ? index : level / 10 % count;
    }

    [System.Serializable]
    public class FloorTable
    {
        public Renderer[] Floors;
    }

    [System.Serializable]
    public class ModelSet
    {
        public ModelGroup[] Groups;
    }

    [System.Serializable]
    public class ModelGroup
    {
        public Transform[] Models;
    }
}
