/*
 * Runs a per-frame vector tween on a caller's coroutines and rounds values down or up to a
 * multiple of a step.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Garletec
{
    public static class Utils
    {
        /// <summary>
        /// Sets LerpUnclamped(from, to, ease(t)) each frame for t from 0 to 1 over duration, on the
        /// owner's coroutines, then calls done.
        /// </summary>
        public static void TweenValue(MonoBehaviour owner, Vector3 from, Vector3 to, Func<float, float> ease,
            float duration, Action<Vector3> set, Action done)
        {
            owner.StartCoroutine(Tween(from, to, ease, duration, set, done));
        }

        static IEnumerator Tween(Vector3 from, Vector3 to, Func<float, float> ease, float duration,
            Action<Vector3> set, Action done)
        {
            // Starting at 0 sets the from value at once, inside StartCoroutine, before the first
            // yield.
            float t = 0;
            while (true)
            {
                set(Vector3.LerpUnclamped(from, to, ease(Mathf.Min(t, 1))));
                // Because t is capped at 1 before easing, the final set uses ease(1) even when a
                // frame step overshoots; only after it does the loop end and done run.
                if (t >= 1)
                {
                    break;
                }
                yield return null;
                t += Time.deltaTime / duration;
            }
            done();
        }

        public static float FloorToNearest(float value, float step)
        {
            // FloorToNearest(7.3, 0.5) gives floor(14.6) * 0.5 = 7, while CeilToNearest gives 7.5.
            return Mathf.Floor(value / step) * step;
        }

        public static float CeilToNearest(float value, float step)
        {
            return Mathf.Ceil(value / step) * step;
        }
    }
}
