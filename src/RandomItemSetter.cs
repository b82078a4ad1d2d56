using SolroTix;
using UnityEngine;

/// <summary>
/// Sets what a stage picks at random: Init has the stage generator pick its floor table again.
/// </summary>
public class RandomItemSetter : Singleton<RandomItemSetter>
{
    public void Init()
    {
        Object.FindObjectOfType<StageGenerator>().StageTable = null;
    }
}
