/*
 * Window forwards Color and Alpha to its background image and exposes its content CanvasGroup both
 * as the component and as its GameObject.
 */
using SolroTix;
using UnityEngine;

public class Window : UGUIParts
{
	#region Field

	[SerializeField]
	private UGUIImage image = default;
	[SerializeField]
	private CanvasGroup container = default;

	#endregion Field

	#region Property

	/// <summary>コンテナー</summary>
	public GameObject Container => this.container.gameObject;

	/// <summary>
	/// Returns the same CanvasGroup that Container reaches, as the component itself.
	/// </summary>
	public CanvasGroup Group => this.container;

	/// <summary>UIの色。透明度含む</summary>
	public override Color Color { get => this.image.Color; set => this.image.Color = value; }

	/// <summary>UIの透明度</summary>
	public override float Alpha { get => this.image.Alpha; set => this.image.Alpha = value; }

	#endregion Property
}
