/*
 * Deactivates its own GameObject on Awake unless the global debug setting is on.
 */
using UnityEngine;

public class DebugObject : MonoBehaviour
{

	private void Awake()
	{
		if (GlobalData.Setting.Debug == false)
		{
			this.transform.gameObject.SetActive(false);
		}
	}
}
