/*
 * Holds the kicker at rest with the ball parked at a fixed point until the player releases a
 * button. While idle, it periodically checks whether the kicker has strayed too far from the
 * origin or too near a nav mesh edge, and walks it back. The check is skipped in AR.
 */
using UnityEngine;
using Zalvevex.Common;
using Zalvevex.AR;
using UnityEngine.AI;

namespace Zalvevex {

  public class IdleTrickState : TrickState
  {
    IdleTrick _definition;
    TrickParameters _parameters;
    float _elapsed;
    ARService _service;

    public IdleTrickState(TrickParameters parameters, IdleTrick definition, ARService service)
    {
      this._definition = definition;
      this._parameters = parameters;
      this._service = service;
    }

    public override void OnEnter()
    {
      Timer.InvokeDelayed(_definition.goBackDelay, CheckDistance);
      // Starting the counter at minus the delay offsets the periodic check: with goBackDelay 0.5,
      // the first check runs 5.5 s after entry.
      _elapsed -= _definition.goBackDelay;

      this.Next.OnPickVariant();
    }

    public override void OnUpdate()
    {
      _elapsed += Time.deltaTime;

      if(_elapsed > 5.0f)
      {
        CheckDistance();
        _elapsed = 0;
      }
    }

    public override void OnExit()
    {
      base.OnExit();

      KickerController.Instance.ResetTriggerTrick();
    }

    public override TrickDefinition Definition
    {
      get { return _definition; }
    }

    public override float MinEntryTime
    {
      get { return 0.75f; }
    }

    public override void ProcessButtonUp(bool isLeftClick)
    {
      // Releases are ignored while the ball is still moving.
      if(!Ball.IsMoving)
      {
        Ball.MoveToNextTrick();
        TrickManager.TrickDone();
        Ball.Restart();
      }
    }

    public override TrickParameters Parameters
    {
      get { return _parameters; }
    }

    public override Vector3 DesiredBallPosition
    {
      get { return KickerController.Instance.transformCached.TransformPoint(_definition.ballPosition); }
    }

    public override float MinExitTime
    {
      get { return 0.55f; }
    }

    protected void CheckDistance()
    {
      // Squared lengths avoid a square root: a radius of 0.5 gives 0.25, and a kicker at (0.4, 0,
      // 0.4) has 0.32, so it walks back.
      float radius = _definition.goBackRadius * _definition.goBackRadius;
      NavMeshHit hit;

      if(!_service.IsAR)
      {
        NavMesh.FindClosestEdge(Zalvevex.KickerController.Instance.transformCached.localPosition, out hit, NavMesh.AllAreas);

        if((KickerController.Instance.transformCached.localPosition.sqrMagnitude > radius) ||
           (hit.distance < _definition.edgeDistance))
        {
          KickerMotor.Instance.MoveTo(Vector3.zero);
        }
      }
    }
  }
}
