/// <summary>
/// An entry of the fetched material data: its id, its state (a DeviceState) and the model that holds it.
/// </summary>
[System.Serializable]
public class TypeInfo
{
    public int id;

    public int State;

    public ItemManager ItemHolder;
}
