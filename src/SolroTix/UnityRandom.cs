namespace SolroTix
{
	/// <summary>
	/// Random numbers of its own seed, apart from Unity's shared ones.
	/// </summary>
	public class UnityRandom
	{
		private readonly System.Random random;

		public UnityRandom(int seed)
		{
			this.random = new System.Random(seed);
		}

		public int GetIndexByWeight(int[] weights)
		{
			return SimpleRandom.IndexAt(weights, this.random.Next(SimpleRandom.Sum(weights)));
		}
	}
}
