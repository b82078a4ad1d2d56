using UnityEngine;

namespace SolroTix
{
	public static class SimpleRandom
	{
		/// <summary>
		/// An index drawn with the chance weight[i] / sum of weights, from Unity's random numbers.
		/// </summary>
		public static int GetIndexByWeight(int[] weights)
		{
			return IndexAt(weights, Random.Range(0, Sum(weights)));
		}

		internal static int Sum(int[] weights)
		{
			int sum = 0;
			foreach (int weight in weights)
			{
				sum += weight;
			}
			return sum;
		}

		/// <summary>
		/// The index whose share of [0, sum) holds roll.
		/// </summary>
		internal static int IndexAt(int[] weights, int roll)
		{
			for (int i = 0; i < weights.Length; i++)
			{
				roll -= weights[i];
				if (roll < 0)
				{
					return i;
				}
			}
			return weights.Length - 1;
		}
	}
}
