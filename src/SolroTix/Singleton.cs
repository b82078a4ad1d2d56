/*
 * Creates a single T with its parameterless constructor when the type is initialized and returns
 * it from Instance.
 */
using System;

namespace SolroTix
{
	public class Singleton<T> where T : class, new()
	{
		public static T Instance
		{
			get
			{
				return Singleton<T>.instance;
			}
		}

		private static readonly T instance = Activator.CreateInstance<T>();
	}
}
