/*
 * Each frame while the revive state is Countdown, subtracts the frame time from the remaining
 * countdown, clamped at 0. Once it reaches 0, the revive state switches to Consumed.
 */
using Entitas;
using UnityEngine;

namespace Zalvevex
{
    public class ReviveCountdownSystem : ISystem, IExecuteSystem
    {
        private Contexts _contexts;

        public ReviveCountdownSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Execute()
        {

            if (_contexts.meta.reviveState.current != ReviveState.Countdown)
            {
                return;
            }
            
            // Example: 0.01 s left with a 0.016 s frame yields 0 rather than -0.006, so the switch
            // to Consumed happens on this frame.
            var timeLeft = Mathf.Max(0, _contexts.meta.reviveCountdown.timeLeft - Time.deltaTime);
            _contexts.meta.ReplaceReviveCountdown(timeLeft);

            if (timeLeft <= 0)
            {
                _contexts.meta.ReplaceReviveState(ReviveState.Consumed);
            }
        }
    }

}
