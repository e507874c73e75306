// Stand-in for DOTween's TweenSettingsExtensions and TweenExtensions (DOTween is not served here): chained settings
// and the controls (Play, Pause, Restart, Rewind, PlayBackwards, Goto, Kill) of a tween.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        // -1 loops forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        // true: moved by unscaled time, so Time.timeScale does not slow it.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onKill = action;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        // Runs from the given value to the current one, jumping to the given value now.
        public static T From<T>(this T t) where T : Tweener
        {
            t.MakeFrom();
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active && !(t.complete && !t.backwards) && !(t.backwards && t.position <= 0f))
            {
                t.playing = true;
            }
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.playing = false;
            return t;
        }

        public static void PlayBackwards(this Tween t)
        {
            if (t == null || !t.active) return;
            t.backwards = true;
            if (t.position > 0f) t.playing = true;
        }

        // A null or killed tween is ignored, as DOTween's safe mode does.
        // Back to the start values, then plays forward.
        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (t == null || !t.active) return;
            if (changeDelayTo >= 0f) t.delay = changeDelayTo;
            t.Reset(includeDelay);
            t.playing = true;
        }

        // Back to the start values, paused.
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t == null || !t.active) return;
            t.playing = false;
            if (t.started) t.Reset(includeDelay);
        }

        public static void Goto(this Tween t, float to, bool andPlay = false)
        {
            if (t == null || !t.active) return;
            t.SkipDelay();
            t.backwards = false;
            t.GotoPosition(to);
            t.playing = andPlay && !t.complete;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete && t.loops >= 0) t.GotoPosition(t.FullDuration);
            t.DoKill();
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.active && t.playing;
        }

        public static float Duration(this Tween t, bool includeLoops = true)
        {
            return includeLoops ? t.FullDuration : t.duration;
        }

        // Yield it in a coroutine to wait until the tween completes or is killed.
        public static YieldInstruction WaitForCompletion(this Tween t)
        {
            return TweenManager.EnsureRunner().StartCoroutine(TweenManager.WaitFor(t));
        }
    }
}
