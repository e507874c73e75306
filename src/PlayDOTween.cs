/*
 * Tween step that starts DOTween tweens and finishes immediately without waiting for them. It
 * plays every tween registered under _doTweenId, when that is set, and the tween of each listed
 * DOTweenAnimation.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Zalvevex
{
    public class PlayDOTween : TweenAnimation
    {
        [SerializeField]
        protected string _doTweenId;
        [SerializeField]
        protected DOTweenAnimation[] _doTweenAnimations;

        public override void StartState()
        {
            
        }

        public override void StartAnimation(Action callback = null)
        {
            base.StartAnimation(callback);

            if (!string.IsNullOrEmpty(_doTweenId))
            {
                // TweensById returns null when no tween has the id, hence the check.
                var tweens = DOTween.TweensById(_doTweenId);
                if (tweens != null)
                {
                    foreach (var tween in tweens)
                    {
                        tween.Play();
                    }
                }
            }

            if (_doTweenAnimations != null)
            {
                for (int i = 0; i < _doTweenAnimations.Length; i++)
                {
                    _doTweenAnimations[i].tween.Play();
                }
            }

            // Reported at once, so the next step runs alongside these tweens.
            Finished();
        }
    }
}
