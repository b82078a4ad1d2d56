using SolroTix;
using UnityEngine;

/// <summary>
/// Skin materials of the player's phone, one per PhoneColor.
/// </summary>
public class PlayerSkinDataPack : SingletonMonobehaviour<PlayerSkinDataPack>
{
    [SerializeField]
    private Material[] materials;

    public Material GetMaterial_ペットショップコウケン(PhoneColor color)
    {
        return materials[(int)color];
    }
}
