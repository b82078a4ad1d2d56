/*
 * Returns the heading in radians from +Z toward +X; for example, (1, 0, 0) gives π/2.
 */
using UnityEngine;

namespace SolroTix
{
	public static class Vector3Extentions
	{
		public static float GetAngleXZ(this Vector3 vec)
		{
			return Mathf.Atan2(vec.x, vec.z);
		}
	}
}
