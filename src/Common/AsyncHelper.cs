using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// Runs coroutines for code that is not a MonoBehaviour: parallel (ForEach) and one after
    /// another (Series). Without one in the scene a hidden one is made.
    /// </summary>
    public class AsyncHelper : Manager<AsyncHelper>
    {
        /// <summary>
        /// A step of Series: reports through done whether it succeeded.
        /// </summary>
        public delegate IEnumerator AsyncFunction(Action<bool> done);

        internal static MonoBehaviour Runner
        {
            get
            {
                var instance = Instance;
                if (instance == null)
                {
                    // Waking, the new one becomes the Instance.
                    var go = new GameObject("AsyncHelper");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<AsyncHelper>();
                }
                return instance;
            }
        }

        /// <summary>
        /// Starts work for every item at once. Each result as it comes is added to the results,
        /// which are then handed to done; an item that gives no result is left out.
        /// </summary>
        public static void ForEach<TIn, TOut>(List<TIn> items, Func<Action<TOut>, TIn, IEnumerator> work, Action<ICollection<TOut>> done)
        {
            var results = new List<TOut>();
            if (items == null || items.Count == 0)
            {
                done(results);
                return;
            }
            var runner = Runner;
            foreach (var item in items)
            {
                runner.StartCoroutine(work(result =>
                {
                    results.Add(result);
                    done(new List<TOut>(results));
                }, item));
            }
        }

        /// <summary>
        /// Runs the steps in order; the first that fails stops the series. done gets whether all
        /// succeeded.
        /// </summary>
        public static void Series(AsyncFunction[] steps, Action<bool> done)
        {
            Runner.StartCoroutine(SeriesRoutine(steps, done));
        }

        static IEnumerator SeriesRoutine(AsyncFunction[] steps, Action<bool> done)
        {
            foreach (var step in steps)
            {
                bool finished = false;
                bool success = false;
                yield return step(ok =>
                {
                    success = ok;
                    finished = true;
                });
                // A step may report after its coroutine has ended, e.g. from a server answer.
                while (!finished)
                    yield return null;
                if (!success)
                {
                    if (done != null)
                        done(false);
                    yield break;
                }
            }
            if (done != null)
                done(true);
        }
    }
}
