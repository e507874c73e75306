/*
 * Sets applyRootMotion on the KickerController's animator to useRootMotion whenever its state or
 * its state machine is entered.
 */
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.PropertyDrawers;
using UnityEngine;

namespace Zalvevex.StateBehaviours
{
    public class SetRootMotion : StateMachineBehaviour
    {
        public bool useRootMotion;

        public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
            DoJob();
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            DoJob();            
        }

        private void DoJob()
        {
            // Without a KickerController instance, nothing changes.
            if (Manager<KickerController>.Instance != null)
            {
                if (Manager<KickerController>.Instance.Animator != null)
                {
                    Manager<KickerController>.Instance.Animator.applyRootMotion = useRootMotion;
                }
                else
                {
                    // When the controller's Animator property is null, this falls back to the
                    // Animator component on the controller's own object.
                    Manager<KickerController>.Instance.GetComponent<Animator>().applyRootMotion = useRootMotion;
                }
            }
        }
    }
}
