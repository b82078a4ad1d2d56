using UnityEngine;

namespace SolroTix
{
	/// <summary>
	/// Base of the components an object pool hands out (UI parts, pooled particles).
	/// </summary>
	public class PoolMonoBehaviour : MonoBehaviour
	{
	}
}
