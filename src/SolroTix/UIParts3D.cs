/*
 * Abstract UIParts base that adds no members; AbstractTextMesh derives from it.
 */
using UnityEngine;

namespace SolroTix
{
	public abstract class UIParts3D : UIParts
	{
	}
}
