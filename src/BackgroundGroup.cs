using UnityEngine;

public class BackgroundGroup : ItemGroup
{
	/// <summary>
	/// Scene references set in the Inspector.
	/// </summary>
	[SerializeField]
	private Renderer backgroundViewerRenderer;

	[SerializeField]
	private StageGenerator stageGenerator;

	[SerializeField]
	private GameObject unlockButtons;

	/// <summary>
	/// Overrides the base item choice and viewer display for backgrounds.
	/// </summary>
	public override void DecideItem()
	{
		
	}

	protected override void ShowSkinOnViewer(SkinInfo info)
	{
		
	}
}
