// Stand-in for Pixelplacement's Tween plug-in: a tween jumps at once to its end value, calls its
// start callback, then its complete callback unless it loops. Duration, delay and easing are not
// waited out.
using System;
using UnityEngine;

namespace Pixelplacement
{
    public static class Tween
    {
        public enum LoopType { None, Loop }

        /// <summary>The linear easing curve: progress in, progress out.</summary>
        public static readonly Func<float, float> EaseLinear = t => t;

        public static void LocalRotation(Transform target, Vector3 startValue, Vector3 endValue, float duration, float delay,
            Func<float, float> easeCurve, LoopType loop, Action startCallback, Action completeCallback, bool obeyTimescale)
        {
            startCallback?.Invoke();
            target.localEulerAngles = endValue;
            if (loop == LoopType.None) completeCallback?.Invoke();
        }
    }
}
