using System;
using System.Collections;
using System.Collections.Generic;
using Dralavel;
using UnityEngine;

public class BaseItemGroup : MonoBehaviour
{
	[SerializeField]
	protected Spawner itemSpawner;

	[SerializeField]
	public Sprite thumbnail;

	/// <summary>
	/// Icons belonging to this group, used by the tap callback and unlock flow.
	/// </summary>
	protected List<BaseItemIcon> iconList;

	public virtual int MaxItemAmount()
	{
		int num = default(int);
		return num;
	}

	public virtual int UnlockedItemAmount()
	{
		int num = default(int);
		return num;
	}

	/// <summary>
	/// Virtual lifecycle steps; subclasses override them to add group-specific behaviour.
	/// </summary>
	public virtual void Pepare()
	{
		
	}

	public virtual void Activate()
	{
		
	}

	public virtual void Deactivate()
	{
		
	}

	protected virtual void OnTapItemCallback(BaseItemIcon target)
	{
		
	}

	public virtual void DecideItem()
	{
		
	}

	protected virtual void ShowSkinOnViewer(SkinInfo info)
	{
		
	}

	/// <summary>
	/// Coroutine; onSuccess receives the icon that was chosen to unlock.
	/// </summary>
	public virtual IEnumerator RandomUnlock(Action<BaseItemIcon> onSuccess)
	{
		return null;
	}
}
