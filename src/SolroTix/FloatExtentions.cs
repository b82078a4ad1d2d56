/*
 * Lets any float call Clamp01 on itself, which forwards to Mathf.Clamp01.
 */
using UnityEngine;

namespace SolroTix
{
	public static class FloatExtentions
	{
		public static float Clamp01(this float value)
		{
			return Mathf.Clamp01(value);
		}
	}
}
