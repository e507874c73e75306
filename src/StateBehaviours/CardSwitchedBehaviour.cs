/*
 * Calls CardSwitched on the animator's TrickCardController when the attached animator state exits.
 */
using UnityEngine;

namespace Zalvevex.StateBehaviours
{
	public class CardSwitchedBehaviour : StateMachineBehaviour
	{
		private TrickCardController _controller;

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			// The controller is looked up once and cached, so it must sit on the Animator's own
			// GameObject.
			if (_controller == null)
				_controller = animator.GetComponent<TrickCardController>();
			_controller.CardSwitched();
		}
	}
}
