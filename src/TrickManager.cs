/*
 * Keeps the current trick state and runs the trick state machine through a singleton reached via
 * Instance. Init gathers the child trick definitions, leaving out the start, fail and success idle
 * states. It then sets the default random strategy and enters the start state. Each frame the
 * current state is updated. Input, completion and failure move through SetState, which updates the
 * kicker's animator ids, exits the old state, enters the new one and raises StateChanged. Lookups,
 * transition checks and transition timing combine the definitions, their validators and the
 * transition matrix.
 */
using System.Collections.Generic;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
    public class TrickManager : Manager<TrickManager>
    {
        public IdleTrick startState;
        public IdleTrick failState;
        public IdleTrick successState;
        public TrickTransitionMatrix transitionMatrix;
        /// <summary>
        /// Holds only regular tricks. The three idle states are found through their own fields.
        /// </summary>
        protected List<TrickDefinition> _tricks;
        protected NextStateStrategy _defaultStrategy;
        protected TrickState _currentState;

        public struct StateChangeData
        {
            public TrickState prev;
            public TrickState next;
        }

        public static BetterEvent<StateChangeData>  StateChanged = new BetterEvent<StateChangeData>(10);

        public void Init()
        {
            _tricks = new List<TrickDefinition>(GetComponentsInChildren<TrickDefinition>());
            // The idle states are children too, so they are removed here to keep them out of
            // TrickDefinitions.
            _tricks.Remove(startState);
            _tricks.Remove(failState);
            _tricks.Remove(successState);
            _defaultStrategy = RandomStateStrategy.Instance;
            Strategy = _defaultStrategy;
            SetState(startState.CreateState());
        }

        void Update()
        {
            if (_currentState != null)
            {
                _currentState.OnUpdate();
            }
        }

        public void Restart()
        {
            SetState(startState.CreateState());
        }

        public static void ProcessButtonUp(bool isLeftClick)
        {
            // The static input handlers act on the current state and require Init to have set one.
            CurrentState.ProcessButtonUp(isLeftClick);
        }

        public static void ProcessButtonDown(bool isLeftClick)
        {
            CurrentState.ProcessButtonDown(isLeftClick);
        }

        public static NextStateStrategy DefaultStateStrategy
        {
            get { return Instance._defaultStrategy; }
        }

        public static float NextTrickTransitionTime
        {
            get
            {
                // Returns 1 when no next state is set. Otherwise it takes the largest of three
                // minimums. With entry 0.3 + exit 0.2 = 0.5, desired 0.4 and matrix 0.6, the
                // result is 0.6.
                TrickState next = Instance._currentState.Next;
                TrickState cur = Instance._currentState;
                if (next == null)
                {
                    return 1;
                }

                return Mathf.Max(
                   next.MinEntryTime + cur.MinExitTime,
                   next.DesiredTransitionTime,
                   Instance.transitionMatrix.GetTransitionMinTime(cur.Definition, next.Definition));
            }
        }

        public static TrickState CurrentState
        {
            get { return Instance._currentState; }
        }

        public List<TrickDefinition> TrickDefinitions
        {
            get { return _tricks; }
        }

        /// <summary>
        /// The three idle states are checked first, then the regular tricks in order. Null means
        /// there was no match.
        /// </summary>
        public static TrickDefinition GetDefinition(string trickId)
        {
            if (trickId == Instance.startState.Id)
            {
                return Instance.startState;
            }
            if (trickId == Instance.failState.Id)
            {
                return Instance.failState;
            }
            if (trickId == Instance.successState.Id)
            {
                return Instance.successState;
            }
            List<TrickDefinition> tricks = Instance.TrickDefinitions;
            for (int i = 0; i < tricks.Count; ++i)
            {
                if (tricks[i].Id == trickId)
                {
                    return tricks[i];
                }
            }

            return null;
        }
        
        public static TrickDefinition GetDefinition(int trickIdHash)
        {
            if (trickIdHash == Instance.startState.TrickHash)
            {
                return Instance.startState;
            }

            if (trickIdHash == Instance.failState.TrickHash)
            {
                return Instance.failState;
            }

            if (trickIdHash == Instance.successState.TrickHash)
            {
                return Instance.successState;
            }

            List<TrickDefinition> tricks = Instance.TrickDefinitions;
            for (int i = 0; i < tricks.Count; ++i)
            {
                if (tricks[i].TrickHash == trickIdHash)
                {
                    return tricks[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Set to the default in Init. Other code may replace it, and DefaultStateStrategy gives
        /// back the original.
        /// </summary>
        public NextStateStrategy Strategy { get; set; }

        public static void TrickDone()
        {
            // CurrentState.Next must be set, because SetState reads the new state's definition.
            SetState(CurrentState.Next);
        }


        /// <summary>
        /// Checks run in this order: the destination must be runnable, any idle source is allowed,
        /// then every source validator must accept the destination and every destination validator
        /// must accept the source. Last, the matrix must not list the pair as disabled.
        /// </summary>
        public bool IsTransitionValid(TrickDefinition source, TrickDefinition destination)
        {
            if (!destination.CanBeRun)
            {
                return false;
            }

            if (source is IdleTrick)
            {
                return true;
            }

            for (int i = 0; i < source.TransitionValidators.Count; ++i)
            {
                if (!source.TransitionValidators[i].CanTransitionTo(destination))
                {
                    return false;
                }
            }

            for (int i = 0; i < destination.TransitionValidators.Count; ++i)
            {
                if (!destination.TransitionValidators[i].CanTransitionFrom(source))
                {
                    return false;
                }
            }

            return transitionMatrix.IsTransitionAllowed(source, destination);
        }

        public static void Fail()
        {
            // Clears the timing-indicator flag on the meta context, even when already failed.
            if (Contexts.sharedInstance.meta.hasShowTrickTimingsIndicator)
            {
                Contexts.sharedInstance.meta.RemoveShowTrickTimingsIndicator();
            }

            // Guards against re-entering fail while already in the fail state.
            if (CurrentState.Definition != Instance.failState)
            {
                SetState(Instance.failState.CreateState());
            }
        }

        public static void SetState(TrickState next)
        {
            // Setting the same instance again does nothing, so its OnExit and OnEnter are not run
            // twice.
            if (next == Instance._currentState)
            {
                return; 
            }
            
            TrickState prev = Instance._currentState;
            Instance._currentState = next;
            // The kicker's animator ids are set before the old state's OnExit, so exit logic
            // already sees the new trick and pose.
            KickerController.Instance.TrickId = next.Definition.AnimatorParams.trickId;
            KickerController.Instance.PoseId = next.Definition.AnimatorParams.poseId;
            if (prev != null)
            {
                prev.OnExit();
            }
            
            next.OnEnter();
            StateChanged.Invoke(new StateChangeData()
            {
                prev = prev,
                next = next
            });
        }
    }
}
