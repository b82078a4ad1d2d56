using UnityEngine;

/// <summary>
/// A field of the roulette and the reward it gives: coins, or a skin of the named group.
/// </summary>
public class RuletElement : MonoBehaviour
{
    public enum RewardType
    {
        Coin = 0,
        Skin = 1,
    }

    [System.Serializable]
    public class ElementInfo
    {
        public RewardType Type;

        public int Num;

        public string Name;
    }

    [SerializeField]
    private ElementInfo info;

    public ElementInfo Info => info;
}
