using SolroTix;
using UnityEngine;

/// <summary>
/// Skin materials of the player's phone, one per PhoneColor: the stage generator's phone materials.
/// </summary>
public class PlayerSkinDataPack : SingletonMonobehaviour<PlayerSkinDataPack>
{
    public Material GetMaterial(PhoneColor color)
    {
        return FindObjectOfType<StageGenerator>().GetPhoneMaterial(color);
    }
}
