/*
 * Sets the five IK look weights (global, body, head, eyes, clamp) on the current provider when its
 * state is entered. It can ease from the previous weights over duration along a curve, and it can
 * restore the weights seen on entry when the state exits. OnEnable allocates the arrays according
 * to animate and resetOnExit, so both flags must be set before the behaviour is enabled.
 */
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.PropertyDrawers;
using UnityEngine;

namespace Zalvevex.StateBehaviours
{
    public class SetLookWeights : StateMachineBehaviour
    {
        //new weights
        public float globalWeight = 1;
        public float bodyWeight = 0.3f;
        public float headWeight = 0.3f;
        public float eyesWeight =   0.9f;
        public float clampWeight = 0.5f;

        //when leaving state put parent's values back
        public bool resetOnExit;

        //animate value change
        public bool animate;

        [Toggle("animate")]
        public AnimationCurve anmiationCurve;

        [Toggle("animate")]
        public float duration;

        //remember which weights to use on exiting
        [Toggle("animate")]
        private float[] _srcWeights;

        private float[] _dstWeights;

        private float[] _parentWeights;

        private float _startTime;

        private void OnEnable()
        {
            if (animate)
            {
                _srcWeights = new float[5];
                // The targets are copied once here, in the same order as the GetLookWeights and
                // SetLookWeights arguments. Later field changes reach the instant set on enter,
                // but not the eased targets.
                _dstWeights = new float[] {
                    globalWeight, bodyWeight, headWeight, eyesWeight, clampWeight
                };
            }
            if(resetOnExit)
            {
                _parentWeights = new float[5];
            }
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            //remember weights on enter
            if (resetOnExit)
            {
                // Read before SetLookWeights below, so this holds the weights that were in force
                // before the state.
                Manager<KickerController>.Instance.CurrentIKProvider.GetLookWeights(
                    out _parentWeights[0], out _parentWeights[1], out _parentWeights[2], out _parentWeights[3], out _parentWeights[4]);    
            }

            if (animate)
            {
                // The start values for the easing are read before the new weights are set.
                Manager<KickerController>.Instance.CurrentIKProvider.GetLookWeights(
                    out _srcWeights[0], out _srcWeights[1], out _srcWeights[2], out _srcWeights[3], out _srcWeights[4]);
                _startTime = Time.time;
            }

            // With animate on, the final weights apply at once, and the next OnStateUpdate
            // overwrites them with an eased value near the source.
            Manager<KickerController>.Instance.CurrentIKProvider.SetLookWeights(
                    globalWeight, bodyWeight, headWeight, eyesWeight, clampWeight);
        }

        //set weights back
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Restores the weights captured on entry, whatever easing has happened since.
            if (resetOnExit)
            {
                Manager<KickerController>.Instance.CurrentIKProvider.SetLookWeights(
                     _parentWeights[0], _parentWeights[1], _parentWeights[2], _parentWeights[3], _parentWeights[4]);
            }
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Eases only while Time.time is inside the window. After it ends, nothing more is
            // written.
            if (animate && _startTime + duration > Time.time)
            {
                // With duration 0.5, a reading taken 0.25 s after entry gives 0.5. A linear curve
                // then eases a body weight from 0.1 toward 0.3 as 0.2.
                float step = anmiationCurve.Evaluate(Mathf.InverseLerp(_startTime, _startTime + duration, Time.time));
                Manager<KickerController>.Instance.CurrentIKProvider.SetLookWeights(
                    Mathf.Lerp(_srcWeights[0], _dstWeights[0], step),
                     Mathf.Lerp(_srcWeights[1], _dstWeights[1], step),
                     Mathf.Lerp(_srcWeights[2], _dstWeights[2], step),
                     Mathf.Lerp(_srcWeights[3], _dstWeights[3], step),
                     Mathf.Lerp(_srcWeights[4], _dstWeights[4], step)); 
            }
        }
    }
}
