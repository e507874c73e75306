/*
 * Each frame during the revive countdown, a press of the primary button ends the countdown early.
 * It sets the revive state to Consumed and pops the wait-for-input panel if one is registered.
 */
using Entitas;
using UnityEngine;

namespace Zalvevex
{
    public class ReviveWaitForUserInputSystem : ISystem, IExecuteSystem
    {
        private Contexts _contexts;

        public ReviveWaitForUserInputSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Execute()
        {
        
            if (_contexts.meta.reviveState.current != ReviveState.Countdown)
            {
                return;
            }
            
            // True only on the frame the press starts, so holding the button does not fire again.
            if (Input.GetMouseButtonDown(0))
            {
                _contexts.meta.ReplaceReviveState(ReviveState.Consumed);

                if (_contexts.ui.hasReviveWaitForUserInputPanel)
                {
                    _contexts.ui.reviveWaitForUserInputPanel.panel.Pop();
                }
            }
        }
    }
}
