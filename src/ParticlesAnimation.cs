/*
 * Tween step that emits a burst of count particles and reports completion at once, so a sequence
 * moves on while the particles play. Stopping the step also stops the particle system.
 */
using System;
using UnityEngine;

namespace Zalvevex
{
    class ParticlesAnimation : TweenAnimation
    {
        public ParticleSystem particles;
        public int count = 30;
        
        public override void StartState()
        {
        }

        public override void StartAnimation(Action callback = null)
        {
            base.StartAnimation(callback);
            
            particles.Emit(count);

            Finished();
        }

        public override void StopAnimation(bool runCallback = true)
        {
            base.StopAnimation(runCallback);
            particles.Stop();
        }
    }
}
