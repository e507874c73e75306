/*
 * Picks the next trick of a round in three ways. RandomStateStrategy draws a random valid
 * transition from TrickManager's definitions. It stays on the current trick when a roll beats
 * TransitionChance, and weights speed by the round's trick states done. Static hooks can replace
 * its picking or its speed rule. ScriptedStrategy walks a fixed TrickScript list.
 * SemiScriptedStrategy plays a script and then hands over to the random strategy.
 */
using System;
using System.Collections.Generic;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
    public class RandomStateStrategy : Manager<RandomStateStrategy>, NextStateStrategy
    {
        /// <summary>
        /// A speed's weight grows linearly from 0 at startPoints trick states to dstWeight at
        /// endPoints, and stays there after that.
        /// </summary>
        [Serializable]
        public struct SpeedWeight
        {
            public int startPoints;
            public int endPoints;
            public int dstWeight;
        }

        [SerializeField]
        protected SpeedWeight _mediumWeight;

        [SerializeField]
        protected SpeedWeight _fastWeight;

        [SerializeField]
        protected int _slowWeight;

        /// <summary>
        /// Replaces PickTrick through SetPickTrick; it decides only the transitions that leave the
        /// current trick.
        /// </summary>
        public delegate TrickParameters PickTrickDelegate(TrickDefinition fromDef, TrickParameters fromParams);

        public TrickParameters Evaluate(TrickState fromState)
        {
            return Evaluate(fromState.Definition, fromState.Parameters);
        }

        public delegate TrickSpeed TrickSpeedGenerator(TrickDefinition def);

        /// <summary>
        /// Filled on the first Evaluate with every definition, then reused as scratch space, since
        /// ValidateTricks overwrites its first slots with valid targets.
        /// </summary>
        private List<TrickDefinition> _trickCache = null;

        /// <summary>
        /// Null means PickTrick is used; for _speedGenerator below, ScoreBasedSpeed.
        /// </summary>
        private static PickTrickDelegate _pickTrick;

        private static TrickSpeedGenerator _speedGenerator;

        public static void SetSpeedGenerator(TrickSpeedGenerator generator)
        {
            _speedGenerator = generator;
        }

        public static void SetPickTrick(PickTrickDelegate pickTrick)
        {
            _pickTrick = pickTrick;
        }

        /// <summary>
        /// Starts from the start state's first trick on the Left side at Slow speed, then chains
        /// each pick from the one before. A count of 0 still yields one trick, and a negative count
        /// throws from the list constructor.
        /// </summary>
        public static List<TrickParameters> Generate(int numberTricks)
        {
            List<TrickParameters> tricks = new List<TrickParameters>(numberTricks);
            TrickDefinition def = TrickManager.Instance.startState.firstTrick;
            TrickParameters parameters = new TrickParameters()
            {
                trickHash = def.TrickHash,
                side = TrickSide.Left,
                speed = TrickSpeed.Slow
            };

            // Re-rolls side and speed for the first trick: Center if it is not left-or-right,
            // otherwise Left unless it may switch side and the SideSwitchChance roll mirrors it.
            parameters = GetTrick(def, parameters, def);
            tricks.Add(parameters);
            for (int i = 1; i < numberTricks; ++i)
            {
                TrickParameters nextTrick = Evaluate(def, parameters);
                def = nextTrick.Definition;
                parameters = nextTrick;
                tricks.Add(nextTrick);
            }

            return tricks;
        }

        private static TrickParameters Evaluate(TrickDefinition fromDef, TrickParameters fromParams)
        {
            if (Instance._trickCache == null)
            {
                Instance._trickCache = new List<TrickDefinition>(TrickManager.Instance.TrickDefinitions);
            }
            TrickManager mgr = TrickManager.Instance;
            // An idle trick always leads to its own first trick, without a roll.
            if (fromDef is IdleTrick)
            {
                return GetTrick(fromDef, fromParams, ((IdleTrick)fromDef).firstTrick);
            }
            // Stays put with probability 1 - TransitionChance: a chance of 0.3 keeps the trick in
            // about 70% of calls.
            if (!(fromDef is IdleTrick) && UnityEngine.Random.value > fromDef.TransitionChance)
            {
                return GetTrick(fromDef, fromParams, fromDef);
            }

            PickTrickDelegate pickDelegate = _pickTrick != null ? _pickTrick : PickTrick;
            return pickDelegate(fromDef, fromParams);
        }

        /// <summary>
        /// Fills the front of _trickCache with definitions other than fromTrick whose group matches
        /// (sameGroup) or differs (!sameGroup) and that TrickManager allows, and returns how many.
        /// Slots past that count hold stale entries.
        /// </summary>
        private static int ValidateTricks(TrickDefinition fromTrick, bool sameGroup)
        {
            TrickManager mgr = TrickManager.Instance;
            int numberValidTricks = 0;
            for (int i = 0 ; i < mgr.TrickDefinitions.Count; ++i)
            {
                TrickDefinition def = mgr.TrickDefinitions[i];
                if (def == fromTrick)
                {
                    continue;
                }
                if ((TrickGroupUtil.GetTrickGroup(def) == TrickGroupUtil.GetTrickGroup(fromTrick)) != sameGroup)
                {
                    continue;
                }
                if (mgr.IsTransitionValid(fromTrick, def))
                {
                    Instance._trickCache[numberValidTricks++] = def;
                }
            }
            return numberValidTricks;
        }

        private static TrickParameters PickTrick(TrickDefinition fromDef, TrickParameters fromParams)
        {
            // Prefers the same group 70% of the time and tries the other group when the first has
            // none. It stays on the current trick if neither group has a valid target.
            bool useSameGroup = UnityEngine.Random.value < 0.7f;
            int numberTricks = ValidateTricks(fromDef, useSameGroup);
            if (numberTricks == 0)
            {
                numberTricks = ValidateTricks(fromDef, !useSameGroup);
            }
            if (numberTricks == 0)
            {
                return GetTrick(fromDef, fromParams, fromDef);
            }

            // The int Range excludes its upper bound, so only the freshly written slots can be
            // chosen.
            return GetTrick(fromDef, fromParams, Instance._trickCache[UnityEngine.Random.Range(0, numberTricks)]);
        }

        public static TrickParameters GetTrick(TrickDefinition fromDef, TrickParameters fromParams, TrickDefinition toTrick)
        {
            TrickSide side = TrickSide.Center;
            TrickState curState = TrickManager.CurrentState;
            // A side-locked target keeps a left-or-right source's side. Any other left-or-right
            // target picks at even odds when coming from Center, or else mirrors the source's side
            // with SideSwitchChance. Everything else gets Center.
            if (toTrick.IsLeftOrRight && !toTrick.CanSwitchSideOnEnter && fromDef.IsLeftOrRight)
            {
                side = fromParams.side;
            }
            else if (toTrick.IsLeftOrRight)
            {
                if (fromParams.side == TrickSide.Center)
                {
                    side = UnityEngine.Random.value < 0.5f ? TrickSide.Left : TrickSide.Right;
                }
                else
                {
                    if (UnityEngine.Random.value < fromDef.SideSwitchChance)
                    {
                        side = fromParams.side.Mirrored();
                    }
                    else
                    {
                        side = fromParams.side;
                    }
                }
            }
            TrickParameters parameters = new TrickParameters()
            {
                trickHash = toTrick.TrickHash,
                side = side,
                speed = _speedGenerator != null ? _speedGenerator(toTrick) : ScoreBasedSpeed(toTrick)
            };

            return parameters;

        }

        /// <summary>
        /// Example: medium 0 to 100 points with weight 20, fast 100 to 200 with weight 30, slow 50.
        /// After 50 states medium is 10 and fast 0, so a draw of 0 to 59 gives Slow below 50 and
        /// Medium from 50 on. With every weight 0 the result is Fast.
        /// </summary>
        private static TrickSpeed ScoreBasedSpeed(TrickDefinition def)
        {
            int mediumWeight =
                (int) Mathf.Lerp(0,
                    Manager<RandomStateStrategy>.Instance._mediumWeight.dstWeight, Mathf.InverseLerp(
                        Manager<RandomStateStrategy>.Instance._mediumWeight.startPoints,
                        Manager<RandomStateStrategy>.Instance._mediumWeight.endPoints,
                        RoundManager.TrickStatesDone
                    ));

            int fastWeight = (int) Mathf.Lerp(0,
                Manager<RandomStateStrategy>.Instance._fastWeight.dstWeight, Mathf.InverseLerp(
                    Manager<RandomStateStrategy>.Instance._fastWeight.startPoints,
                    Manager<RandomStateStrategy>.Instance._fastWeight.endPoints,
                    RoundManager.TrickStatesDone
                ));

            int weight = UnityEngine.Random.Range(0,
                Manager<RandomStateStrategy>.Instance._slowWeight + mediumWeight + fastWeight);

            if (weight < Manager<RandomStateStrategy>.Instance._slowWeight)
            {
                return TrickSpeed.Slow;
            }

            if (weight < Manager<RandomStateStrategy>.Instance._slowWeight + mediumWeight)
            {
                return TrickSpeed.Medium;
            }

            return TrickSpeed.Fast;
        }
    }

    /// <summary>
    /// An idle state leads to the first entry and a listed entry to the next one. The last entry
    /// leads to the success state, and an unlisted state leads back to the start state.
    /// </summary>
    public class ScriptedStrategy : Manager<ScriptedStrategy>, NextStateStrategy
    {
        protected List<TrickParameters>  _tricks;

        public void SetScript(TrickScript script)
        {
            // The list is the script's own, not a copy; the round restarts from a fresh start
            // state.
            _tricks = script.tricks;
            TrickManager.SetState(TrickManager.Instance.startState.CreateState());
        }

        public TrickParameters Evaluate(TrickState fromState)
        {
            // Needs SetScript with a non-empty list first.
            if (fromState is IdleTrickState)
            {
                return _tricks[0];
            }
            
            // With duplicate entries the first match wins, so a repeated trick sends play back to
            // what followed its first occurrence.
            int index = _tricks.FindIndex((TrickParameters t) => t == fromState.Parameters);
            if (index < 0)
            {
                return new TrickParameters()
                {
                    trickHash = Manager<TrickManager>.Instance.startState.TrickHash
                };
            }
            
            if (index + 1 < _tricks.Count)
            {
                return _tricks[index + 1];
            }

            return new TrickParameters()
            {
                trickHash = Manager<TrickManager>.Instance.successState.TrickHash
            };
        }
    }

    /// <summary>
    /// SetScript must be called before Evaluate. The switch to the random strategy happens once the
    /// script yields the success state, and it is never undone.
    /// </summary>
    public class SemiScriptedStrategy : Manager<SemiScriptedStrategy>, NextStateStrategy
    {
        private NextStateStrategy _currentStrategy;
        private TrickScript _currentScript;

        public void SetScript(TrickScript script)
        {
            _currentStrategy = ScriptedStrategy.Instance;
            _currentScript = script;
            ScriptedStrategy.Instance.SetScript(script);
        }

        public TrickParameters Evaluate(TrickState fromState)
        {
            TrickParameters parameters = _currentStrategy.Evaluate(fromState);
            if (parameters.trickHash == TrickManager.Instance.successState.TrickHash)
            {
                _currentStrategy = RandomStateStrategy.Instance;
                // The random pick starts from the state that ended the script, so play goes on
                // without a success step.
                parameters = RandomStateStrategy.Instance.Evaluate(fromState);
            }
            return parameters;
        }

        /// <summary>
        /// E.g. a 5-trick script counts as done once the round has played 5 trick states.
        /// </summary>
        public bool IsCompleted => RoundManager.TrickStatesDone >= _currentScript.tricks.Count;

        public TrickScript Script => _currentScript;
    }
}
