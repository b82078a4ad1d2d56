using UnityEngine;

namespace SolroTix
{
	public static class TransformExtentions
	{
		/// <summary>
		/// Sets the world x of the position, keeping y and z.
		/// </summary>
		public static void SetX(this Transform transform, float x)
		{
			Vector3 position = transform.position;
			position.x = x;
			transform.position = position;
		}
	}
}
