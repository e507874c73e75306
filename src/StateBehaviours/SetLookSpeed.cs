/*
 * Sets the current IK provider's look speed when its state is entered. If resetOnExit is set, the
 * speed saved on the first entry is restored when the state exits.
 */
using Zalvevex;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex.StateBehaviours
{
    public class SetLookSpeed : StateMachineBehaviour
    {
        public float lookSpeed;
        public bool resetOnExit;

        //remember what the original settings were
        private float _oldSpeed;

        //remember if entered
        private bool _isEntered;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // If the state is entered again before it exits, the saved speed stays the one from
            // before this behaviour changed it.
            if (!_isEntered)
            {
                _oldSpeed = Manager<KickerController>.Instance.CurrentIKProvider.GetLookSpeed();
                _isEntered = true;
            }
            Manager<KickerController>.Instance.CurrentIKProvider.SetLookSpeed(lookSpeed);
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (resetOnExit)
            {
                Manager<KickerController>.Instance.CurrentIKProvider.SetLookSpeed(_oldSpeed);
            }
            // Cleared even when resetOnExit is off, so the next entry captures a fresh speed.
            _isEntered = false;
        }
    }
}
