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
		base.DecideItem();

		stageGenerator.UpdateBackgroundSkin(data.skins[selectedIndex].skins[0]);
	}

	/// <summary>
	/// A locked background shows the unlock buttons; an unlocked one dresses the viewer in its
	/// material for the stage's floor colour.
	/// </summary>
	protected override void ShowSkinOnViewer(SkinInfo info)
	{
		unlockButtons.SetActive(!info.Active);
		if (!info.Active)
		{
			ResistUnlockEvents(info);
			return;
		}
		backgroundViewerRenderer.sharedMaterial = info.skins[0].GetComponent<BackgroundReplicaSkin>().GetMat(stageGenerator.CurrentStage.FloorColor);
	}
}
