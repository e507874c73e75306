/*
 * Step that finishes when TriggerEvent is called, ignoring calls in the frame StartAnimation ran,
 * so an event fired as it starts cannot end it at once.
 */
using System;
using UnityEngine;

namespace Zalvevex
{
    public class WaitForAnimationEvent : TweenAnimation
    {
        int _startFrame;

        public override void StartState()
        {
        }

        public override void StartAnimation(Action callback = null)
        {
            base.StartAnimation(callback);

            _startFrame = Time.frameCount;
        }

        public void TriggerEvent()
        {
            if (Time.frameCount > _startFrame)
            {
                Finished(true);
            }
        }
    }
}
