/*
 * Configures tricks as scene components. TrickGroupUtil sorts a definition into a posture group by
 * its animator pose id. TrickDefinition is an abstract component holding a trick's inspector
 * settings: chances, speeds, target, side rules and animator ids. Subclasses build the runtime
 * TrickState and give the bounce count. Several lookups are computed on first use and then cached:
 * validators and variants from child components, the Trick item from the game config, the id from
 * the GameObject name and the hash from the trick config. Init must be injected before CanBeRun or
 * TrickItem is read.
 */
using System;
using System.Collections.Generic;
using Zalvevex.Common;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
    public static class TrickGroupUtil
    {
        public static TrickGroup GetTrickGroup(TrickDefinition def)
        {
            // Pose ids 0, 1, 2 and 6 are Standing, 3 and 4 are Sitting, and 5 is Laying. Any other
            // id also falls back to Standing.
            switch (def.AnimatorParams.poseId)
            {
                case 0:
                case 1:
                case 2:
                case 6:
                    return TrickGroup.Standing;
                case 3:
                case 4:
                    return TrickGroup.Sitting;
                case 5:
                    return TrickGroup.Laying;
                default:
                    return TrickGroup.Standing;
            }
        }
    }

    public abstract class TrickDefinition : MonoBehaviour
    {
        public const float DefaultPerfectTiming = 0.15f;
        public const float DefaultGoodTiming = 0.2f;
        public const string FailEvent = "Fail";

        [SerializeField]
        protected bool _isEnabled = true;
        [SerializeField]
        protected float _transitionChance = 0.2f;

        [SerializeField]
        protected float _minExitSpeed = 1;

        [SerializeField]
        protected float _minTransitionSpeed = 1;

        [SerializeField]
        protected bool _startsUnlocked;

        [SerializeField]
        protected BodyPart _target;

        [Tooltip("True - trick accepts left o right taps; false - accepts double taps only (center)")]
        [SerializeField]
        protected bool _isLeftOrRight;

        [SerializeField]
        protected float _sideSwitchChance = 0f;

        [Serializable]
        public struct AnimParams
        {
            public int trickId;
            public int poseId;
        }
        
        [SerializeField]
        public AnimParams _animatorParams;

        [Serializable]
        public struct TransitionConfig
        {
            public float slowTime;
            public float medTime;
            public float fastTime;
        }

        [SerializeField]
        protected TransitionConfig _transition;

        [SerializeField]
        protected bool _canSwitchSideOnEnter = true;

        /// <summary>
        /// Filled lazily from child components, so children added or activated later are not picked
        /// up.
        /// </summary>
        private List<TrickVariant> _trickVariants;
        private System.Collections.Generic.List<TransitionValidator> _transitionValidators;
        private string _id;
        private int _idHash;
        private Trick _trickItem;
        private TricksService _tricksUtil;
        private GameConfig _gameConfig;
        private void Awake()
        {
           // Reading the property builds the validator cache during Awake, from the children
           // active at that moment.
           List<TransitionValidator> _ =  TransitionValidators;
        }

        [Inject]
        public virtual void Init(TricksService tricksUitl, GameConfig gameConfig)
        {
            _tricksUtil = tricksUitl;
            _gameConfig = gameConfig;
        }

        public abstract TrickState CreateState(TrickParameters parameters);
        /// <summary>
        /// These are static, so every definition shares the same ball and kicker.
        /// </summary>
        public static BallController Ball { get; set; }
        public static KickerController Kicker { get; set; }
        public TransitionConfig Transition => _transition;
        public bool CanSwitchSideOnEnter => _canSwitchSideOnEnter;
        public System.Collections.Generic.List<TransitionValidator> TransitionValidators
        {
            get
            {
                if (_transitionValidators == null)
                {
                    // GetComponentsInChildren includes this GameObject and, by default, skips
                    // inactive children.
                    _transitionValidators = new List<TransitionValidator>(GetComponentsInChildren<TransitionValidator>());
                }
                return _transitionValidators;
            }
        }

        public float TransitionChance => _transitionChance;

        public AnimParams AnimatorParams => _animatorParams;

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        public bool IsLeftOrRight => _isLeftOrRight;
        public BodyPart Target => _target;
        public float SideSwitchChance => _sideSwitchChance;
        public float MinExitSpeed => _minExitSpeed;
        public float MinTransitionSpeed => _minTransitionSpeed;
        public Texture2D CardTexture => TrickItem.CardTexture;
        public int Points => TrickItem.Points;

        public Trick TrickItem
        {
            get
            {
                if (_trickItem == null)
                {
                    // Looked up by TrickHash and kept once found. A null result is looked up again
                    // on the next read.
                    _trickItem = _gameConfig.trickConfig.GetTrick(TrickHash);
                }

                return _trickItem;
            }
        }

        public virtual bool CanBeRun => _isEnabled && _tricksUtil.IsTrickUnlocked(TrickHash, false);


        public virtual Vector3 MoveVector
        {
            get { return Vector3.zero; }
        }

        public virtual string Id
        {
            get
            {
                if (string.IsNullOrEmpty(_id))
                {
                    // The GameObject name serves as the id, so renaming the object changes the id
                    // and hash used for lookups.
                    _id = gameObject.name;
                }

                return _id;
            }
        }

        public int TrickHash
        {
            get
            {
                // Zero means the hash has not been computed yet. This getter uses
                // GameConfig.Instance, not the injected config.
                if (_idHash == 0)
                {
                    _idHash = GameConfig.Instance.trickConfig.TrickIdToHash(Id);
                }
                return _idHash;
            }
        }

        public virtual TrickState CreateState()
        {
            // Only the hash is set, so side and speed keep their enum defaults.
            return CreateState(new TrickParameters() { trickHash = TrickHash });
        }

        public virtual List<TrickVariant> BounceVariants
        {
            get
            {
                if (_trickVariants == null)
                {
                    _trickVariants = new List<TrickVariant>(GetComponentsInChildren<TrickVariant>());
                    // Sorted by ascending Id, so DefaultVariant is the variant with the lowest Id.
                    _trickVariants.Sort((x, y) => x.Id.CompareTo(y.Id));
                }

                return _trickVariants;
            }
        }

        public virtual int NumberOfVariants
        {
            get { return BounceVariants.Count; }
        }

        public virtual TrickVariant DefaultVariant
        {
            // Throws if the object has no TrickVariant children.
            get { return BounceVariants[0]; }
        }

        public abstract int BounceCount { get; }
    }
}
