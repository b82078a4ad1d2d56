using System;
using System.Collections;

namespace SolroTix
{
	public static class IEnumeratorExtentions
	{
		/// <summary>
		/// Runs the routine, then the one that next returns once it is over.
		/// </summary>
		public static IEnumerator Continue(this IEnumerator routine, Func<IEnumerator> next)
		{
			yield return routine;
			yield return next();
		}
	}
}
