/*
 * Tween step that sets element's rotation to the Euler angles in start, then rotates it to end
 * over duration with the chosen easing. Completion comes through the tween's kill callback.
 * Finished detaches that callback before killing an active tween, so an early stop does not
 * re-enter Finished, and a null element finishes immediately.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Zalvevex
{
    class RotateElement : TweenAnimation
    {
        public GameObject element;
        public float duration = 1.5f;
        public Ease ease = Ease.Linear;
        /// <summary>
        /// Both are Euler angles in degrees; with both at their zero default, the step produces no
        /// rotation.
        /// </summary>
        public Vector3 start = Vector3.zero;
        public Vector3 end = Vector3.zero;

        protected Tweener _tweener;

        public override void StartState()
        {
            element.transform.rotation = Quaternion.Euler(start);
        }

        public override void StartAnimation(Action callback = null)
        {
            base.StartAnimation(callback);

            if (element == null)
            {
                Finished();
                return;
            }

            StartState();

            _tweener = element.transform.DORotate(end, duration).SetEase(ease).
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
