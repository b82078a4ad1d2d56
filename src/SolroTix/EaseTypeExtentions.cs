using System;
using DG.Tweening;

namespace SolroTix
{
	public static class EaseTypeExtentions
	{
		/// <summary>
		/// EaseType names DOTween's eases: the one of the same name is set.
		/// </summary>
		public static T SetEase<T>(this T tween, EaseType ease) where T : Tween
		{
			return tween.SetEase((Ease)Enum.Parse(typeof(Ease), ease.ToString()));
		}
	}
}
