/// <summary>
/// A stage skin that the clear point gauge unlocks: its id, whether it is bought and its place in the
/// unlock order (from 1).
/// </summary>
[System.Serializable]
public class StageSkinResources
{
    public Info defaultInfo;

    public bool purchased;

    public int index;

    [System.Serializable]
    public class Info
    {
        public string ID;
    }
}
