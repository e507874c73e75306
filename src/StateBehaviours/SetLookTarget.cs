/*
 * Points the current IK provider's look target when its state is entered. The target is the main
 * camera, the ball's look target, or the sky, ground or side transform from LookTargets.
 */
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex.StateBehaviours
{
    public class SetLookTarget : StateMachineBehaviour
    {
        public enum TargetType
        {
            CAMERA,
            BALL,
            SKY,
            GROUND,
            SIDE
        }

        //which IK target to look
        public TargetType target;

        //main camera transform
        private Transform _cameraTransform;

        /// <summary>
        /// Camera.main can be null at this point, so the lookup is tried again on state enter.
        /// </summary>
        private void OnEnable()
        {
            if (_cameraTransform == null && Camera.main != null)
            {
                _cameraTransform = Camera.main.transform;
            }
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Catches a camera that appears after OnEnable. If there is still none, the CAMERA
            // case passes a null transform.
            if (_cameraTransform == null && Camera.main != null)
            {
                _cameraTransform = Camera.main.transform;
            }

            // Read on every entry, so a change of provider is picked up.
            var provider = Manager<KickerController>.Instance.CurrentIKProvider;

            // Each TargetType value has its own case.
            switch (target)
            {
                case TargetType.BALL:
                    provider.SetLookTarget(BallController.Instance.LookTarget);
                    break;
                case TargetType.CAMERA:
                    provider.SetLookTarget(_cameraTransform);
                    break;
                case TargetType.SKY:
                    provider.SetLookTarget(LookTargets.Instance.sky);
                    break;
                case TargetType.GROUND:
                    provider.SetLookTarget(LookTargets.Instance.ground);
                    break;
                case TargetType.SIDE:
                    provider.SetLookTarget(LookTargets.Instance.side);
                    break;
            }
        }
    }
}
