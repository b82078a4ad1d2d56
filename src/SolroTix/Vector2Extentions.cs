/*
 * Lifts a 2D vector into 3D, either onto the x and z axes with y zero, or onto x and y with z
 * zero.
 */
using UnityEngine;

namespace SolroTix
{
	public static class Vector2Extentions
	{
		public static Vector3 ToXZVector3(this Vector2 vec)
		{
			return new Vector3(vec.x, 0f, vec.y);
		}

		public static Vector3 ToXYVector3(this Vector2 vec)
		{
			return new Vector3(vec.x, vec.y, 0f);
		}
	}
}
