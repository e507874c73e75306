// Stand-in engine internals (the Unity engine is not available here): coroutine and Invoke scheduling on the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Engine
    {
        sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Due;
            public float Rate;
            public bool Cancelled;
        }

        static readonly object NextFrame = new object();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner._destroyed || !IsLive(owner._gameObject))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { _owner = owner, _routine = routine };
            co._stack.Push(routine);
            _coroutines.Add(co);
            Advance(co);
            return co;
        }

        // Runs the coroutine until it waits on something or ends.
        static void Advance(Coroutine co)
        {
            while (!co._done)
            {
                if (co._stack.Count == 0) { co._done = true; return; }
                var top = co._stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { co._done = true; Report(ex); return; }
                if (co._done) return;
                if (!moved) { co._stack.Pop(); continue; }
                object y = top.Current;
                co._yieldFrame = Time.frameCount;
                co._wait = NextFrame;
                switch (y)
                {
                    case WaitForSeconds ws:
                        co._wait = ws;
                        co._waitUntil = Time._time + ws._seconds;
                        return;
                    case WaitForEndOfFrame _:
                        co._wait = y;
                        return;
                    case Coroutine inner:
                        if (inner._done) continue;
                        co._wait = inner;
                        return;
                    case AsyncOperation op:
                        if (op.isDone) continue;
                        co._wait = op;
                        return;
                    case IEnumerator nested:
                        co._stack.Push(nested);
                        continue;
                    // Any other yielded value, null or WaitForFixedUpdate included, resumes on the
                    // next frame here. Unity resumes WaitForFixedUpdate after the next FixedUpdate
                    // instead.
                    default:
                        return;
                }
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co._done) return false;
            if (co._owner._destroyed) { co._done = true; return false; }
            var w = co._wait;
            if (endOfFrame || w is WaitForEndOfFrame) return endOfFrame && w is WaitForEndOfFrame;
            if (w == NextFrame) return Time.frameCount > co._yieldFrame;
            if (w is WaitForSeconds) return Time.frameCount > co._yieldFrame && Time._time + 1e-5 >= co._waitUntil;
            if (w is Coroutine inner) return inner._done;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var co in _coroutines.ToArray())
                if (Ready(co, endOfFrame)) Advance(co);
            _coroutines.RemoveAll(c => c._done);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (var co in _coroutines)
                if (ReferenceEquals(co._owner, owner) && !co._done && match(co)) co._done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            if (owner._destroyed) return;
            _invokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = Time._time + time, Rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            foreach (var e in _invokes)
                if (ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method)) e.Cancelled = true;
        }

        static void RunInvokes()
        {
            foreach (var e in _invokes.ToArray())
            {
                if (e.Cancelled) continue;
                if (e.Owner._destroyed) { e.Cancelled = true; continue; }
                if (Time._time + 1e-5 < e.Due) continue;
                if (e.Rate < 0f) e.Cancelled = true;
                else e.Due += Math.Max(e.Rate, 1e-5f);
                var m = FindMethod(e.Owner.GetType(), e.Method, 0);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called."); continue; }
                Guard(() => m.Invoke(e.Owner, null));
            }
            _invokes.RemoveAll(e => e.Cancelled);
        }
    }
}
