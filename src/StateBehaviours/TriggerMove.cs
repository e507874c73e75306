/*
 * Calls TriggerMove on the KickerMotor beside the animator each time its state is entered. The
 * motor is looked up once and then cached.
 */
using Zalvevex;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex.StateBehaviours
{
    public class TriggerMove : StateMachineBehaviour
    {
        private KickerMotor _motor;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (_motor == null)
            {
                _motor = animator.GetComponent<KickerMotor>();
            }
            _motor.TriggerMove();
        }
    }
}
