/*
 * Sequence step that runs child TweenAnimations in list order, starting each when the previous
 * reports completion, and finishes after the last. With a clickable set, every child but the last
 * starts without a callback, and clicks advance the sequence by silently stopping the current
 * child. An optional sound plays on start, and an empty list finishes at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Zalvevex
{
    class TweenAnimationsList : TweenAnimation
    {
        public List<TweenAnimation> animations;

        [Tooltip("Use if you want user to click between animations. Leave it empty otherwise.")]
        public Clickable clickable;
        public AudioClip sound;
        public float volume = 1.0f;

        protected int _actualAnimation;

        public override void StartState()
        {
            // Reverse order means that when several children pose the same object, the first
            // child's start state is the one left in place.
            for (var i = animations.Count - 1; i >= 0; i--)
            {
                animations[i].StartState();
            }
        }

        public override void StartAnimation(Action callback = null)
        {
            base.StartAnimation(callback);

            UISound.Player.PlayClip(sound, volume);

            if (animations.Count == 0)
            {
                Finished(true);
                return;
            }

            if (clickable != null)
            {
                clickable.clicked = (e) =>
                {
                    NextAnimation();
                };
            }

            _actualAnimation = 0;
            StartActualAnimation();
        }

        public override void StopAnimation(bool runCallback = true)
        {
            StopActualAnimation(false);

            if (clickable != null)
            {
                clickable.clicked = null;
            }

            base.StopAnimation(runCallback);
        }

        /// <summary>
        /// The bounds check turns this into a no-op once the index has moved past the last child.
        /// </summary>
        protected void StopActualAnimation(bool runCallback = true)
        {
            if (_actualAnimation >= 0 && _actualAnimation < animations.Count)
            {
                animations[_actualAnimation].StopAnimation(runCallback);
            }
        }

        void StartActualAnimation()
        {
            if (clickable != null && _actualAnimation != (animations.Count - 1))
            {
                animations[_actualAnimation].StartAnimation();
            }
            else
            {
                animations[_actualAnimation].StartAnimation(NextAnimation);
            }
        }

        protected void NextAnimation()
        {
            // Stops the current child without its callback, so a click during that child does not
            // also advance through its completion.
            StopActualAnimation(false);
            
            _actualAnimation++;

            if (_actualAnimation < animations.Count)
            {
                StartActualAnimation();
            }
            else
            {
                Finished(true);
            }
        }
    }
}
