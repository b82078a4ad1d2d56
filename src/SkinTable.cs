/*
 * Asset that lists the skins of one skin group and looks them up by id.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SkinInfoTable", order = -1, menuName = "Create SkinTable")]
public class SkinTable : ScriptableObject
{
	[SerializeField]
	public SkinGroup skinGroup;

	[SerializeField]
	[OneLine]
	public List<SkinInfo> skinList;

	public int SkinCount
	{
		get
		{
			return skinList.Count;
		}
	}

	public SkinInfo GetInfo(int id)
	{
		// Searches the list in order by id and returns the first match.
		return skinList.Find(info => info.id == id);
	}

	public GameObject GetSkin(int id, int colorId = 0)
	{
		// colorId indexes the entry's skins list, where 0 takes the first.
		return GetInfo(id).skins[colorId];
	}

	// The item groups read the skins under this name.
	public List<SkinInfo> skins => skinList;
}
