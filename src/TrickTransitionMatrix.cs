/*
 * Stores transition rules as a ScriptableObject asset. IsTransitionAllowed blocks only the exact
 * source and destination id pairs listed as disabled, so a blocked A→B still allows B→A.
 * GetTransitionMinTime returns 0 for the same definition or when no pose rule matches. Otherwise
 * it returns the minTime of the first matching pose rule, so list order decides ties.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Zalvevex
{
    public class TrickTransitionMatrix : ScriptableObject
    {
        [Serializable]
        public struct Transition
        {
            public string sourceId;
            public string destId;
        }

        [Serializable]
        public class PoseTransition
        {
            public int fromPose;
            public int toPose;
            public float minTime;
            public bool bothWays;
        }

        [SerializeField]
        protected List<Transition> _disabledTransitions;

        [SerializeField]
        protected List<PoseTransition> _poseTransitions;

        public bool IsTransitionAllowed(TrickDefinition source, TrickDefinition destination)
        {
            return _disabledTransitions.FindIndex(x => x.sourceId == source.Id && x.destId == destination.Id) < 0;
        }

        public float GetTransitionMinTime(TrickDefinition from, TrickDefinition to)
        {
            if (from == to)
            {
                return 0;
            }

            // A pose of -1 matches any pose on that side. bothWays also matches the reversed pair,
            // and rules with both poses negative never match. For example, {from 3, to -1, 0.5}
            // gives 0.5 for any move out of pose 3.
            PoseTransition transition = _poseTransitions.Find(t => (((t.fromPose == from.AnimatorParams.poseId || t.fromPose == -1) && (t.toPose == to.AnimatorParams.poseId || t.toPose == -1)) ||
                                                                   (t.bothWays && (t.fromPose == to.AnimatorParams.poseId || t.fromPose == -1) && (t.toPose == from.AnimatorParams.poseId || t.toPose == -1))) &&
                                                                   !(t.fromPose < 0 && t.toPose < 0));

            return transition != null ? transition.minTime : 0;
        }
    }
}
