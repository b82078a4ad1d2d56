/*
 * Swaps the attached Image's sprite to the one that a hand type selects.
 */
using SolroTix;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class HandImage : MonoBehaviour
{
	#region Field

	/// <summary>
	/// Indexed by the integer value of HandImageType, so the array order must match the enum and
	/// cover every value passed in.
	/// </summary>
	[SerializeField]
	private Sprite[] sprites = default;
	private UGUIImage image = default;

	#endregion Field

	#region Property

	/// <summary>uGUIのイメージ</summary>
	public UGUIImage Image => this.image;

	#endregion Property

	#region Function

	/// <summary>ハンドタイプの変更</summary>
	/// <param name="type">ハンドタイプ</param>
	public void SetType(HandImageType type) { GetComponent<Image>().sprite = this.sprites[(int)type]; }

	#endregion Function
}
