/*
 * Base for a shop item group: it holds the spawner and icons, counts total and unlocked items, and
 * shows or hides the group, while subclasses fill in previewing, deciding and random unlocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dralavel;
using UnityEngine;

public class BaseItemGroup : MonoBehaviour
{
	[SerializeField]
	protected Spawner itemSpawner;

	[SerializeField]
	public Sprite thumbnail;

	protected List<ItemIcon> iconList;

	public virtual int MaxItemAmount()
	{
		return iconList.Count;
	}

	public virtual int UnlockedItemAmount()
	{
		// An item counts as unlocked when its icon's SkinInfo is Active.
		return iconList.Count(icon => icon.Info.Active);
	}

	public virtual void Pepare()
	{
		
	}

	public virtual void Activate()
	{
		gameObject.SetActive(true);
	}

	public virtual void Deactivate()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// A tapped item is previewed.
	/// </summary>
	protected virtual void OnTapItemCallback(ItemIcon target)
	{
		// Routes the preview through ShowSkinOnViewer, which subclasses override.
		ShowSkinOnViewer(target.Info);
	}

	public virtual void DecideItem()
	{
		
	}

	protected virtual void ShowSkinOnViewer(SkinInfo info)
	{
		
	}

	public virtual IEnumerator RandomUnlock(Action<ItemIcon> onSuccess)
	{
		return null;
	}
}
