/*
 * Step that reports completion delay seconds after StartAnimation via Timer.InvokeDelayed;
 * StartState has nothing to reset.
 */
using System;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
    public class WaitForDelay : TweenAnimation
    {
        [SerializeField]
        protected float delay;

        public override void StartState()
        {
        }

        public override void StartAnimation(Action callback = null)
        {
            base.StartAnimation(callback);

            Timer.InvokeDelayed(delay, () =>
            {
                Finished();
            }, false);
        }
    }
}
