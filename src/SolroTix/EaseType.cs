/*
 * Linear plus in, out and in-out forms of quad, cubic, quart, quint, expo, back and bounce easing.
 */
using UnityEngine;
using DG.Tweening;

namespace SolroTix
{
    public enum EaseType
    {
        Linear,
        InQuad, InCubic, InQuart, InQuint, InExpo, InBack, InBounce,
        OutQuad, OutCubic, OutQuart, OutQuint, OutExpo, OutBack, OutBounce,
        InOutQuad, InOutCubic, InOutQuart, InOutQuint, InOutExpo, InOutBack, InOutBounce,
    }
}
