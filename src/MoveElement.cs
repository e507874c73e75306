/*
 * Tween step that moves element from start to end over duration with the chosen easing; a missing
 * start or end Transform falls back to this component's own position. Completion is reported
 * through the tween's kill callback. Finished detaches that callback before killing a still-active
 * tween, so the kill does not re-enter Finished through AnimationFinished.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Zalvevex
{
    class MoveElement : TweenAnimation
    {
        public GameObject element;
        public Transform start;
        public Transform end;
        public float duration = 1.5f;
        public Ease ease = Ease.Linear;

        protected Tweener _tweener;

        public override void StartState()
        {
            element.transform.position = start == null ? transformCached.position : start.position;
        }

        public override void StartAnimation(Action callback = null)
        {
            base.StartAnimation(callback);

            // With no element, finish at once so a containing sequence is not stalled.
            if (element == null)
            {
                Finished();
                return;
            }

            StartState();

            _tweener = element.transform.DOMove(end == null ? transformCached.position : end.position, duration).SetEase(ease).
                OnKill(AnimationFinished);
        }

        void AnimationFinished()
        {
            _tweener = null;
            Finished();   
        }

        protected override void Finished(bool runCallback = true)
        {
            if (_tweener != null)
            {
                _tweener.OnKill(null);
                _tweener.Kill();
                _tweener = null;
            }

            base.Finished(runCallback);
        }
    }
}
