// Stand-in for DOTween's Tween/Tweener/Sequence (DOTween is not served here): a tween moves its position over
// its duration (delay, loops, ease), sets its value at each step and calls its callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public abstract class Tween
    {
        private const float Epsilon = 0.00001f;

        public float timeScale = 1f;
        public object id;
        public object target { get; internal set; }

        internal TweenCallback onComplete, onKill, onStart;
        internal float delay, duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true, independentUpdate, active = true, playing = true;
        internal bool complete, backwards, started, sequenced;
        // Elapsed time over all loops, delay excluded.
        internal float position;
        private float _loopPosition, _delayElapsed;
        private bool _delayDone;

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        // Captures start values when the tween first moves.
        internal virtual void Startup()
        {
        }

        // Sets the value for a position inside one loop.
        internal abstract void ApplyAt(float previous, float loopPosition, int loop, bool forward);

        internal void Advance(float deltaTime)
        {
            if (!active || !playing)
            {
                return;
            }
            deltaTime *= timeScale;
            if (backwards)
            {
                GotoPosition(position - deltaTime);
                if (position <= 0f)
                {
                    playing = false;
                }
                return;
            }
            if (!_delayDone)
            {
                _delayElapsed += deltaTime;
                if (_delayElapsed < delay)
                {
                    return;
                }
                deltaTime = _delayElapsed - delay;
                _delayDone = true;
            }
            GotoPosition(position + deltaTime);
        }

        internal void GotoPosition(float to)
        {
            float total = FullDuration;
            to = Math.Max(0f, to);
            if (to >= total - Epsilon)
            {
                to = total;
            }
            if (!started)
            {
                started = true;
                Startup();
                if (onStart != null) onStart();
            }
            bool forward = to >= position;
            float previous = _loopPosition;
            position = to;
            int loop;
            if (duration <= 0f)
            {
                loop = Math.Max(loops, 1) - 1;
                _loopPosition = 0f;
            }
            else if (to >= total)
            {
                loop = loops - 1;
                _loopPosition = duration;
            }
            else
            {
                loop = (int)(to / duration);
                _loopPosition = to - loop * duration;
            }
            ApplyAt(previous, _loopPosition, loop, forward);
            if (to < total)
            {
                complete = false;
                return;
            }
            if (complete)
            {
                return;
            }
            complete = true;
            if (!sequenced) playing = false;
            if (onComplete != null) onComplete();
            if (autoKill && !sequenced && complete)
            {
                DoKill();
            }
        }

        // Back to the start (values included); the delay runs again when asked.
        internal void Reset(bool includeDelay)
        {
            backwards = false;
            _delayElapsed = 0f;
            _delayDone = !includeDelay || delay <= 0f;
            GotoPosition(0f);
        }

        internal void SkipDelay()
        {
            _delayDone = true;
        }

        internal void DoKill()
        {
            if (!active)
            {
                return;
            }
            active = false;
            playing = false;
            TweenManager.Remove(this);
            var sequence = this as Sequence;
            if (sequence != null) sequence.KillChildren();
            if (onKill != null) onKill();
        }
    }

    public abstract class Tweener : Tween
    {
        internal override void ApplyAt(float previous, float loopPosition, int loop, bool forward)
        {
            float t = duration > 0f ? loopPosition / duration : 1f;
            if (loopType == LoopType.Yoyo && (loop & 1) == 1)
            {
                t = 1f - t;
            }
            Apply(EaseCurves.Evaluate(ease, t));
        }

        internal abstract void Apply(float easedProgress);

        // Swaps start and end, and jumps to the new start at once.
        internal abstract void MakeFrom();
    }

    // Tweens a value of type T from the getter's value at start to endValue through a lerp.
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> _getter;
        private readonly DOSetter<T> _setter;
        private readonly Func<T, T, float, T> _lerp;
        private T _start, _end;
        private bool _hasStart;

        public ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            _getter = getter;
            _setter = setter;
            _end = endValue;
            _lerp = lerp;
            this.duration = Math.Max(0f, duration);
        }

        internal override void Startup()
        {
            if (!_hasStart)
            {
                _start = _getter();
                _hasStart = true;
            }
        }

        internal override void Apply(float easedProgress)
        {
            _setter(_lerp(_start, _end, easedProgress));
        }

        internal override void MakeFrom()
        {
            var current = _getter();
            _start = _end;
            _end = current;
            _hasStart = true;
            _setter(_start);
        }
    }

    public sealed class Sequence : Tween
    {
        private class Item
        {
            public float At;
            public Tween Tween;
            public TweenCallback Callback;
            public bool Fired;
        }

        private readonly List<Item> _items = new List<Item>();

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            TweenManager.Remove(t);
            t.sequenced = true;
            t.playing = true;
            float length = t.delay + (t.loops < 0 ? t.duration : t.FullDuration);
            _items.Add(new Item { At = atPosition + t.delay, Tween = t });
            duration = Math.Max(duration, atPosition + length);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            _items.Add(new Item { At = atPosition, Callback = callback });
            duration = Math.Max(duration, atPosition);
            return this;
        }

        // Forward: parts in time order, each moved to where the timeline now puts it; backward: reversed,
        // so on a rewind the earliest part sets the value last.
        internal override void ApplyAt(float previous, float loopPosition, int loop, bool forward)
        {
            // The loop index is never read here, so every loop of a Yoyo sequence runs forward in
            // this stub, unlike DOTween, which plays each second loop of a Yoyo sequence backward.
            var items = _items.OrderBy(i => i.At).ToList();
            if (!forward) items.Reverse();
            foreach (var item in items)
            {
                if (item.Callback != null)
                {
                    if (!forward && (loopPosition < item.At || loopPosition <= 0f))
                    {
                        item.Fired = false;
                    }
                    else if (forward && !item.Fired && loopPosition >= item.At && (loopPosition > 0f || duration <= 0f))
                    {
                        item.Fired = true;
                        item.Callback();
                    }
                    continue;
                }
                var t = item.Tween;
                if (!t.active || (!forward && !t.started))
                {
                    continue;
                }
                float length = t.loops < 0 ? t.duration : t.FullDuration;
                float from = Math.Min(Math.Max(previous - item.At, 0f), length);
                float to = Math.Min(Math.Max(loopPosition - item.At, 0f), length);
                bool touched = Math.Max(previous, loopPosition) >= item.At && Math.Min(previous, loopPosition) <= item.At + length;
                if (touched && (from != to || length <= 0f || !t.started))
                {
                    t.GotoPosition(to);
                }
            }
        }

        internal void KillChildren()
        {
            foreach (var item in _items.Where(i => i.Tween != null))
            {
                item.Tween.DoKill();
            }
        }
    }
}
