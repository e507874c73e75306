/*
 * Walks the character to a target point on the NavMesh outside AR mode, steering through Animator
 * forward and turn parameters while the agent updates position but not rotation. MoveTo only
 * stores the target and callback and marks the controller as moving with input off. TriggerMove
 * starts the routine that walks, turns the character to face world forward, then restores input
 * and fires MoveDone and the stored callback. AR state changes toggle the agent, and every public
 * movement call does nothing in AR.
 */
namespace Zalvevex {
  using DG.Tweening;
  using System;
  using System.Collections;
  using Zalvevex.AR;
  using Zalvevex.Common;
  using UnityEngine;
  using UnityEngine.AI;
  using Zenject;

  public class KickerMotor : Manager<KickerMotor>, IARListener {
    /// <summary>
    /// One-shot listener: it is reset to an empty action after each completed move, so subscribers
    /// must add themselves again for the next move.
    /// </summary>
    public Action MoveDone = () => { };

    [SerializeField]
    private float _turnSpeed = 360;

    [SerializeField]
    private float _startStopDelay = 0.2f;

    [SerializeField]
    private float _minTurnTime = 0.3f;

    [SerializeField]
    private float _maxTurnTime = 0.7f;

    [SerializeField]
    private float _minSpeed = 0.5f;

    [SerializeField]
    private float _maxSpeed = 1f;

    [SerializeField]
    private float _minSpeedDistance = 0.5f;

    [SerializeField]
    private float _maxSpeedDistance = 2f;

    [Inject]
    private ARService _service;

    private Animator _animator;
    private NavMeshAgent _agent;
    private Transform _transform;

    private int _forwardSpeedProperty;
    private int _turnSpeedProperty;

    private Vector3 _moveTo;
    private Action _callback;

    protected override void Initialize() {
      _animator = GetComponent<Animator>();
      _agent = GetComponent<NavMeshAgent>();
      _transform = transform;
      _forwardSpeedProperty = Animator.StringToHash("forwardSpeed");
      _turnSpeedProperty = Animator.StringToHash("turnSpeed");

      _agent.updatePosition = true;
      // Rotation is left to the script, so turning follows the animation blend plus the extra turn
      // from ApplyExtraTurnRotation.
      _agent.updateRotation = false;

      _service.AddARListener(this);
    }

    public void ARStateChanged(bool newValue) {
      _agent.enabled = !newValue;
    }

    public void Move(Vector3 move) {
      if(_service.IsAR) {
        return;
      }
      //First determine forward speed
      //calculate the local-relative direction of movement:
      move = _transform.InverseTransformDirection(move);

      //remove up component since preworked animation will provide that speed.
      move = Vector3.ProjectOnPlane(move, Vector3.up);

      var distance = (_agent.destination - _transform.position).magnitude;
      // f is 0 at twice the stopping distance or farther and 1 at the destination; with stopping
      // distance 0.5 and distance 0.5, f = 0.5.
      var f = Mathf.InverseLerp(_agent.stoppingDistance * 2.0f, 0, distance);

      // Modify towards.
      var turn = Vector3.Lerp(move, Vector3.forward, f);

      //the animator is generating movement
      float turnAmount = Mathf.Atan2(turn.x, turn.z);
      // turnAmount is the radian angle of the blended direction, which bends toward straight ahead
      // as f grows, so turning fades near the target; forward speed uses the raw local z.
      float forwardAmount = move.z;

      //dampTime and the deltaTime, to prevent sudden motions from messing up the animation blending.

      _animator.SetFloat(_forwardSpeedProperty, forwardAmount, 0.1f, Time.deltaTime);   // Applying forward speed
      _animator.SetFloat(_turnSpeedProperty, turnAmount, 0.1f, Time.deltaTime);  // Applying turnSpeed.

      ApplyExtraTurnRotation(turnAmount);
    }

    private void ApplyExtraTurnRotation(float amount) {
      // Adds rotation on top of the animation: at the default 360 and a turnAmount of 0.5 rad, the
      // body turns 180 degrees per second.
      _transform.Rotate(0, (amount * _turnSpeed * Time.deltaTime), 0);
    }

    public void MoveTo(Vector3 position) {
      if(_service.IsAR) {
        return;
      }
      MoveTo(position, null);
    }

    public void MoveTo(Vector3 position, Action callback) {
      if(_service.IsAR) {
        return;
      }
      _moveTo = position;
      _callback = callback;
      // Nothing moves yet; TriggerMove must follow to start walking toward the stored point.
      KickerController.Instance.IsMoving = true;
      KickerinhoInput.IsActive = false;
    }

    public void TriggerMove() {
      if(_service.IsAR) {
        return;
      }
      // Uses the last stored target; without an earlier MoveTo, it targets the zero vector.
      StartCoroutine(MoveRoutine(_moveTo));
    }

    [ContextMenu("Go to start")]
    public void GotoStart() {
      if(_service.IsAR) {
        return;
      }
      MoveTo(Vector3.zero);
    }

    protected IEnumerator MoveRoutine(Vector3 moveTo) {
      // Speed scales with distance: with the defaults, 0.5 m or less gives 0.5, 2 m or more gives
      // 1, and 1.25 m gives 0.75.
      _agent.speed = Mathf.Lerp(_minSpeed, _maxSpeed, Mathf.InverseLerp(_minSpeedDistance, _maxSpeedDistance, Vector3.Distance(_transform.position, moveTo)));
      yield return new WaitForSeconds(_startStopDelay);
      // Warp and ResetPath place the agent at the character's current position with no old path
      // before the new destination is set.
      _agent.Warp(_transform.position);
      _agent.ResetPath();
      _agent.SetDestination(moveTo);
      // Walks until within stopping distance, compared squared; AR switching on also ends the
      // loop.
      while(!_service.IsAR && (_transform.position - moveTo).sqrMagnitude > _agent.stoppingDistance * _agent.stoppingDistance) {
        Move(_agent.desiredVelocity);
        yield return null;
      }
      var startTime = Time.time;
      while(Time.time - startTime < _startStopDelay) {
        _animator.SetFloat(_forwardSpeedProperty, 0, 0.3f, Time.deltaTime);
        _animator.SetFloat(_turnSpeedProperty, 0, 0.5f, Time.deltaTime);
        yield return null;
      }
      // Turn time scales with the angle from world forward: 0 degrees gives 0.3 s, 90 gives 0.5 s
      // and 180 gives 0.7 s.
      var turnTime = Mathf.Lerp(_minTurnTime, _maxTurnTime, Mathf.Abs(Vector3.Angle(_transform.forward, Vector3.forward)) / 180f);
      // The tween rotates the transform while TurnFacing only feeds the turn parameter, so the
      // animation matches the turn.
      _transform.DORotate(Vector3.zero, turnTime).SetEase(Ease.InOutSine);
      startTime = Time.time;
      while(Time.time - startTime < turnTime) {
        TurnFacing();
        yield return null;
      }

      KickerController.Instance.IsMoving = false;

      _transform.DORotate(Vector3.zero, _startStopDelay).SetEase(Ease.InOutSine);
      startTime = Time.time;
      while(Time.time - startTime < _startStopDelay) {
        _animator.SetFloat(_forwardSpeedProperty, 0, 0.2f, Time.deltaTime);
        _animator.SetFloat(_turnSpeedProperty, 0, 0.2f, Time.deltaTime);
        yield return null;
      }
      // The agent is stopped only when AR has not disabled it.
      if(!_service.IsAR) {
        _agent.Stop();
      }

      KickerinhoInput.IsActive = true;
      MoveDone();
      MoveDone = () => { };

      // The callback is cleared after one call, so a repeated TriggerMove does not run it again.
      if(_callback != null) {
        _callback();
        _callback = null;
      }
    }

    protected float TurnFacing() {
      //calculate the local-relative direction of movement:
      var direction = _transform.InverseTransformDirection(Vector3.forward);

      //the animator is generating movement
      float turnAmount = Mathf.Atan2(direction.x, direction.z);

      //dampTime and the deltaTime, to prevent sudden motions from messing up the animation blending.

      _animator.SetFloat(_forwardSpeedProperty, 0, 0.2f, Time.deltaTime);   // Applying forward speed
      _animator.SetFloat(_turnSpeedProperty, turnAmount, 0.7f, Time.deltaTime);  // Applying turnSpeed.
      // Returns the radian angle from the current facing to world forward in local space; a
      // positive value means forward lies to the right.
      return turnAmount;
    }
  }
}
