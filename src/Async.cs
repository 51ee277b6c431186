using System;
using System.Collections;
using UnityEngine;

namespace Garletec
{
    /// <summary>
    /// Callback-style timing on coroutines.
    /// </summary>
    public static class Async
    {
        class Runner : MonoBehaviour { }

        static MonoBehaviour runner;

        /// <summary>
        /// Calls done after seconds, on the owner's coroutines: stopping them cancels it.
        /// </summary>
        public static void Wait(MonoBehaviour owner, float seconds, Action done)
        {
            owner.StartCoroutine(WaitRoutine(seconds, done));
        }

        /// <summary>
        /// Calls done after seconds, on a runner that outlives menus.
        /// </summary>
        public static void Wait(float seconds, Action done)
        {
            if (!runner)
            {
                GameObject go = new GameObject("Async");
                go.hideFlags = HideFlags.HideAndDontSave;
                runner = go.AddComponent<Runner>();
            }
            Wait(runner, seconds, done);
        }

        public static void WaitForCondition(MonoBehaviour owner, Func<bool> condition, Action done)
        {
            owner.StartCoroutine(WaitForConditionRoutine(condition, done));
        }

        /// <summary>
        /// Runs each step with a next that starts the following one.
        /// </summary>
        public static void Sequence(params Action<Action>[] steps)
        {
            RunStep(steps, 0);
        }

        /// <summary>
        /// Runs body while condition holds; body calls repeat to go round again.
        /// </summary>
        public static void RepeatWhile(Func<bool> condition, Action<Action> body)
        {
            Action repeat = null;
            repeat = () =>
            {
                if (condition())
                {
                    body(repeat);
                }
            };
            repeat();
        }

        static void RunStep(Action<Action>[] steps, int i)
        {
            if (i < steps.Length)
            {
                steps[i](() => RunStep(steps, i + 1));
            }
        }

        static IEnumerator WaitRoutine(float seconds, Action done)
        {
            yield return new WaitForSeconds(seconds);
            done();
        }

        static IEnumerator WaitForConditionRoutine(Func<bool> condition, Action done)
        {
            while (!condition())
            {
                yield return null;
            }
            done();
        }
    }
}
