using System;
using UnityEngine;
using System.Collections.Generic;

public class BackgroundReplicaSkin : ReplicaSkin
{
	[SerializeField]
	public List<BackgroundInfo> backgroundInfoList;

	/// <summary>
	/// Shows a copy of the prefab under this object in place of the previous background.
	/// </summary>
	public void UpdateSkin(GameObject prefab)
	{
		foreach (Transform child in transform)
			Destroy(child.gameObject);
		Instantiate(prefab, transform);
	}

	public Material GetMat(FloorColor color)
	{
		// Each requested colour needs an entry, since an unmatched colour leaves Find with nothing
		// to read mat from. If colours repeat, the first entry wins.
		return backgroundInfoList.Find(delegate(BackgroundInfo n)
		{
			return n.color == color;
		}).mat;
	}

	[Serializable]
	public class BackgroundInfo
	{
		public FloorColor color;

		public Material mat;
	}
}
