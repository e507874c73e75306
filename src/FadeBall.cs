using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
    /// <summary>
    /// Fades the ball in or out when an animator state is entered, after an optional delay.
    /// </summary>
    public class FadeBall : StateMachineBehaviour
    {
        public bool isFadeIn;
        public float delay;

        // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // A delay of zero or less fades at once, in the same frame.
            if (delay > 0f)
            {
                // The delayed fade still runs if the state has already been left.
                Timer.InvokeDelayed(delay, DoFade);
            }
            else
            {
                DoFade();
            }
        }

        protected void DoFade()
        {
            if (isFadeIn)
            {
                BallController.Instance.FadeIn();
            }
            else
            {
                BallController.Instance.FadeOut();
            }
        }
    }
}
