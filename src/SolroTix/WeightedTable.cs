/*
 * Picks an element's data by an index chosen from an integer weight array. The array starts as the
 * elements' priorities and can be replaced as a whole, and the new values are then written back to
 * the elements.
 */
using UnityEngine;

namespace SolroTix
{
	public class WeightedTable<T>
	{
		/// <summary>
		/// The weights start as the elements' priorities.
		/// </summary>
		public WeightedTable(WeightedTableElement<T>[] elements)
		{
			this.elements = elements;
			this.priorityArray = System.Array.ConvertAll(elements, element => element.Priority);
		}

		public void SetPriorityArray(int[] priorityArray)
		{
			// The given array is kept rather than copied, and it must be no longer than the
			// element array.
			this.priorityArray = priorityArray;
			this.UpdatePriority();
		}

		private void UpdatePriority()
		{
			for (int i = 0; i < this.priorityArray.Length; i++)
			{
				this.elements[i].SetPriority(this.priorityArray[i]);
			}
		}

		public T GetData(UnityRandom rand)
		{
			return this.elements[rand.GetIndexByWeight(this.priorityArray)].Data;
		}

		public T GetData()
		{
			// Logs each weight and then the picked index. The weight array must be at least as
			// long as the element array.
			for (int i = 0; i < this.elements.Length; i++)
			{
				Debug.unityLogger.Log(LogType.Log, this.priorityArray[i]);
			}
			int indexByWeight = SimpleRandom.GetIndexByWeight(this.priorityArray);
			Debug.unityLogger.Log(LogType.Log, indexByWeight);
			return this.elements[indexByWeight].Data;
		}

		private WeightedTableElement<T>[] elements;

		private int[] priorityArray;
	}
}
