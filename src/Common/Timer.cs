using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// Calls an action after a delay, counted on the frame loop by a hidden runner object.
    /// </summary>
    public static class Timer
    {
        static readonly List<Task> _tasks = new List<Task>();
        static Runner _runner;

        /// <summary>
        /// realTime counts unscaled seconds, so the delay runs on when the time scale is 0.
        /// </summary>
        public static Task InvokeDelayed(float seconds, Action action, bool realTime = false)
        {
            EnsureRunner();
            var task = new Task(seconds, action, realTime);
            _tasks.Add(task);
            return task;
        }

        static void EnsureRunner()
        {
            if (_runner != null)
                return;
            var go = new GameObject("Timer");
            UnityEngine.Object.DontDestroyOnLoad(go);
            _runner = go.AddComponent<Runner>();
        }

        static void Tick()
        {
            if (_tasks.Count == 0)
                return;
            foreach (var task in _tasks.ToArray())
            {
                if (task.IsAborted)
                {
                    _tasks.Remove(task);
                    continue;
                }
                task.Remaining -= task.RealTime ? Time.unscaledDeltaTime : Time.deltaTime;
                if (task.Remaining <= 0f)
                {
                    // Removed before the call, so an action that throws does not run again.
                    _tasks.Remove(task);
                    task.Fire();
                }
            }
        }

        public class Task
        {
            Action _action;

            internal Task(float seconds, Action action, bool realTime)
            {
                Remaining = seconds;
                _action = action;
                RealTime = realTime;
            }

            internal float Remaining { get; set; }

            internal bool RealTime { get; private set; }

            internal bool IsAborted { get; private set; }

            public void Abort()
            {
                IsAborted = true;
                _action = null;
            }

            internal void Fire()
            {
                var action = _action;
                _action = null;
                if (action != null && !IsAborted)
                    action();
            }
        }

        class Runner : MonoBehaviour
        {
            void Update()
            {
                Tick();
            }

            void OnDestroy()
            {
                // When the engine is reset the pending calls go with the runner.
                if (_runner == this)
                {
                    _runner = null;
                    _tasks.Clear();
                }
            }
        }
    }
}
