// Stand-in for DOTween's entry points (DOTween is not served here): DOTween.To/Sequence/TweensById, and the
// hidden DontDestroyOnLoad object whose Update moves every running tween each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return TweenManager.Add(new ValueTweener<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        // Like DOTween, an int tween rounds the value it sets.
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return TweenManager.Add(new ValueTweener<int>(getter, setter, endValue, duration,
                (a, b, t) => (int)Math.Round(a + (b - a) * (double)t)));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return TweenManager.Add(new ValueTweener<Color>(getter, setter, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t)));
        }

        public static Sequence Sequence()
        {
            return TweenManager.Add(new Sequence());
        }

        // The running (not nested) tweens with this id; an empty list when there are none.
        public static List<Tween> TweensById(object id, bool playingOnly = false)
        {
            return TweenManager.All.Where(t => t.active && Equals(t.id, id) && (!playingOnly || t.playing)).ToList();
        }
    }

    internal static class TweenManager
    {
        private static readonly List<Tween> _tweens = new List<Tween>();
        private static DOTweenComponent _runner;

        internal static IEnumerable<Tween> All
        {
            get { return _tweens; }
        }

        internal static DOTweenComponent EnsureRunner()
        {
            // A destroyed runner (Engine.Reset) takes its tweens with it.
            if (_runner == null)
            {
                _tweens.Clear();
                var go = new GameObject("[DOTween]");
                _runner = go.AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            return _runner;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            EnsureRunner();
            _tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            _tweens.Remove(tween);
        }

        internal static void Update()
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (!tween.active)
                {
                    continue;
                }
                // As DOTween's safe mode: a tween whose target object was destroyed is killed.
                var unityTarget = tween.target as UnityEngine.Object;
                if (!ReferenceEquals(unityTarget, null) && unityTarget == null)
                {
                    tween.DoKill();
                    continue;
                }
                tween.Advance(tween.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            }
        }

        internal static IEnumerator WaitFor(Tween tween)
        {
            while (tween.active && !tween.complete)
            {
                yield return null;
            }
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            TweenManager.Update();
        }
    }

    // Plain holder: the tween an animation component plays.
    public class DOTweenAnimation : MonoBehaviour
    {
        public Tween tween;
    }
}
