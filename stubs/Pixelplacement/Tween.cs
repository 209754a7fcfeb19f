// Stand-in for Pixelplacement's Tween plug-in: a tween is a component on the target's object that
// waits out its delay, calls its start callback, then runs linearly (the easing curve is not
// applied) from the start value to the end value over its duration, in scaled time if it obeys
// the time scale, else unscaled; a looping one starts over at the end, any other calls its
// complete callback and removes itself.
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
            LocalRotationTween tween = target.gameObject.AddComponent<LocalRotationTween>();
            tween.from = startValue;
            tween.to = endValue;
            tween.duration = duration;
            tween.loop = loop == LoopType.Loop;
            tween.startCallback = startCallback;
            tween.completeCallback = completeCallback;
            tween.scaled = obeyTimescale;
            tween.start = tween.Clock + delay;
        }
    }

    /// <summary>Ticks a LocalRotation tween each frame.</summary>
    class LocalRotationTween : MonoBehaviour
    {
        internal Vector3 from, to;
        internal float start, duration;
        internal bool loop, scaled, begun;
        internal Action startCallback, completeCallback;

        internal float Clock => scaled ? Time.time : Time.realtimeSinceStartup;

        void Update()
        {
            if (Clock < start) return;
            if (!begun) { begun = true; startCallback?.Invoke(); }
            float progress = duration > 0 ? (Clock - start) / duration : 1f;
            transform.localEulerAngles = Vector3.Lerp(from, to, loop ? progress % 1f : progress);
            if (loop || progress < 1f) return;
            enabled = false;
            Destroy(this);
            completeCallback?.Invoke();
        }
    }
}
