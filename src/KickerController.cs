/*
 * Drives the player character's Animator. It hashes parameter names once in Awake and exposes
 * pose, trick, balance and movement values as properties that read and write those parameters.
 * Helper methods set a pose and trick id, then fire the shared trick trigger with a side value. It
 * also finds bones by body part among child KickerTrigger components, forwards IK callbacks to the
 * current IK provider, and keeps the Animator's isMale flag in step with equipped body items.
 */
namespace Zalvevex {
  using System;
  using System.Collections;
  using Zalvevex.Common;
  using UnityEngine;

  public class KickerController : Manager<KickerController>, IGameRestart {
    public Transform transformCached { get { return _transform; } }

    protected int _balance;
    protected int _trickIdProperty;
    protected Transform _transform;
    protected Animator _animator;
    protected int _poseIdProperty;
    protected int _movementXProperty;
    protected int _movemenetYProperty;
    protected int _doMoveProperty;
    protected int _previousPose;
    protected int _ballBalanceProperty;
    protected int _exitBalanceProperty;
    protected int _movingProperty;
    protected int _triggerTrick;
    protected int _trickSideProp, _variantProperty, _isMaleProperty;
    protected int _timeScaleProperty, _prevPoseIdProperty;

    protected IKProviderComponent _defaultIK;
    protected KickerTrigger[] _triggers;

    protected override void Awake() {
      base.Awake();
      TrickDefinition.Kicker = this;

      _transform = this.transform;
      _defaultIK = GetComponent<IKProviderComponent>();
      _triggers = GetComponentsInChildren<KickerTrigger>();
      // Starts with the IK provider on this object; OnAnimatorIK forwards every IK pass to
      // whichever provider is current.
      CurrentIKProvider = _defaultIK;
      _animator = GetComponent<Animator>();

      _balance = Animator.StringToHash("bodyBalance");
      _trickIdProperty = Animator.StringToHash("trickId");
      _poseIdProperty = Animator.StringToHash("poseId");
      _movemenetYProperty = Animator.StringToHash("movementY");
      _movementXProperty = Animator.StringToHash("movementX");
      _doMoveProperty = Animator.StringToHash("doMove");
      _previousPose = Animator.StringToHash("previousPose");
      _ballBalanceProperty = Animator.StringToHash("ballBalance");
      _exitBalanceProperty = Animator.StringToHash("exitBalance");
      _triggerTrick = Animator.StringToHash("triggerTrick");
      _trickSideProp = Animator.StringToHash("trickSide");
      _movingProperty = Animator.StringToHash("moving");
      _variantProperty = Animator.StringToHash("trickVariant");
      _isMaleProperty = Animator.StringToHash("isMale");
      _timeScaleProperty = Animator.StringToHash("timeScale");
      _prevPoseIdProperty = Animator.StringToHash("prevPoseId");
    }

    private void Start() {
      AppearanceManager.ItemEquipped += HandleAppearanceChange;
      // Sets the initial body type from AppearanceManager; later changes arrive through
      // ItemEquipped.
      _animator.SetBool(_isMaleProperty, AppearanceManager.Instance.IsMale);
    }

    public void OnGameRestart() {
      AppearanceManager.ItemEquipped -= HandleAppearanceChange;
    }

    private void HandleAppearanceChange(AppearanceAsset item) {
      // Only body items set the isMale parameter; other equipped items leave the Animator
      // untouched.
      if(item is BodyAsset) {
        _animator.SetBool(_isMaleProperty, (item as BodyAsset).IsMale);
      }
    }

    public void OnAnimatorIK(int layerIndex) {
      CurrentIKProvider.OnUpdate(layerIndex);
    }

    public void TriggerClothAnimation() {
      //if the cloth animation is already playing, don't restart it
      if(TrickId == 3 && PoseId == 0) {
        return;
      }
      //if clothing, goto center revert style
      PoseId = 0;
      TrickId = 3;
      TriggerTrick(TrickSide.Center);
    }

    public bool IsMoving {
      get { return _animator.GetBool(_movingProperty); }
      set {
        _animator.SetBool(_movingProperty, value);
        // Changing the moving flag while trick id 4, set by EnterTalkPose, is active clears the
        // trick id so the talk pose ends.
        if(TrickId == 4) {
          TrickId = 0;
        }
      }
    }

    public void TriggerTrick(TrickSide side, int variant = 0) {
      // Side maps to an integer for the Animator: Left gives -1, Center 0, anything else +1.
      _animator.SetInteger(_trickSideProp, side == TrickSide.Center ? 0 : (side == TrickSide.Left ? -1 : 1));
      _animator.SetInteger(_variantProperty, variant);
      _animator.SetTrigger(_triggerTrick);
    }

    public void TriggerHappyAnimation(Action completed = null) {
      PoseId = 0;
      TrickId = 2;
      TriggerTrick(TrickSide.Center);

      if(completed != null) {
        // The callback fires after a fixed one-second timer, not when the animation ends.
        Timer.InvokeDelayed(1.0f, completed);
      }
    }

    public void EnterTalkPose() {
      PoseId = 0;
      TrickId = 4;
      TriggerTrick(TrickSide.Center);
    }

    public void ExitTalkPose() {
      PoseId = 0;
      // Unlike EnterTalkPose, this fires no trigger; setting TrickId also clears any pending trick
      // trigger.
      TrickId = 0;
    }

    public void ResetTriggerTrick() {
      _animator.ResetTrigger(_triggerTrick);
    }

    public float BodyBalance {
      set { _animator.SetFloat(_balance, value); }
      get { return _animator.GetFloat(_balance); }
    }

    public float BallBalance {
      set { _animator.SetFloat(_ballBalanceProperty, value); }
      get { return _animator.GetFloat(_ballBalanceProperty); }
    }

    public int TrickId {
      set {
        // A pending trick trigger is cleared before the id changes, so callers set the id first
        // and call TriggerTrick after, as the helpers above do.
        _animator.ResetTrigger(_triggerTrick);
        _animator.SetInteger(_trickIdProperty, value);
      }
      get { return _animator.GetInteger(_trickIdProperty); }
    }

    public Transform GetBone(BodyPart bodyPart, bool anySubPart = false) {
      // Without a sub-part it matches only triggers marked SubBodyPart.NONE, unless anySubPart is
      // set.
      return GetBone(bodyPart, SubBodyPart.NONE, anySubPart);
    }

    public Transform GetBone(BodyPart bodyPart, SubBodyPart subBodyPart, bool anySubPart = false) {
      for(int i = 0;i < _triggers.Length;i++) {
        // Returns the first trigger whose body part matches and whose sub-part matches or is
        // ignored through anySubPart; null when none match.
        if(_triggers[i].bodyPart == bodyPart
           && (_triggers[i].subBodyPart == subBodyPart || anySubPart)) {
          return _triggers[i].transformCached;
        }
      }
      return null;
    }

    public int PoseId {
      set {
        // Writes only on change, so prevPoseId holds the last different pose: going from 2 to 0
        // stores 2, and setting 0 again leaves it at 2.
        if(value != PoseId) {
          _animator.SetInteger(_prevPoseIdProperty, PoseId);
          _animator.SetInteger(_poseIdProperty, value);
        }
      }

      get { return _animator.GetInteger(_poseIdProperty); }
    }

    public Animator Animator { get { return _animator; } }

    public IIKProvider CurrentIKProvider { get; protected set; }

    ///<summary>Wait for the Idle pose and call delegate.</summary>
    public void WaitForIdlePose(Action callback) {
      StartCoroutine(WaitForIdlePoseCoroutine(callback));
    }

    protected IEnumerator WaitForIdlePoseCoroutine(Action callback) {
      // Checks once per frame until both pose and trick are 0, for at most 1.25 seconds; the
      // callback runs either way.
      float timeOutTime = Time.time + 1.25f;
      while((PoseId != 0 || TrickId != 0) && Time.time <= timeOutTime) {
        yield return null;
      }
      callback();
    }


    private void InitIdleStart() {
    }
  }
}
