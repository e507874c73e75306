/*
 * Plays a stall trick: it waits for the animation start, snaps the ball onto a bone, holds it for
 * the stall time, then releases it toward the next trick. The player must press at the snap and
 * let go at the release. ProcessButtonDown and ProcessButtonUp judge those inputs, while OnUpdate
 * drives the timed phases and fails the trick when an input never comes. If the round manager does
 * not count a miss, the state moves past the current timeout and ignores later failures.
 */
using UnityEngine;
using Zalvevex.Common;

namespace Zalvevex {

  public class StallTrickState : TrickState
  {
    public enum Phase { watForSnap, waitForRelease, waitForSnapTimeout, waitForReleaseTimeout, waitForAnimation, done }

    const float tolerance = 0.25f; // ± 250 msec
    const float toleranceBias = 0.05f;

    TrickParameters _parameters;
    StallTrick _definition;

    float _snapTime;
    float _releaseTime;
    float _animationStartTime;

    Phase _phase;
    bool _isFailed;
    float _timeoutTime;
    int _clickCount;


    bool _buttonDown;
    float _buttonDownTime;

    bool _ignoreFail;

    public StallTrickState(TrickParameters parameters, StallTrick definition)
    {
      _parameters = parameters;
      _definition = definition;
    }

    public override void OnEnter()
    {
      // The animation starts AnimationDelay before the ball reaches the snap point's height.
      _animationStartTime = Ball.GetTimeToHeight(DesiredBallPosition.y) + Time.time - _definition.AnimationDelay;
      // The snap is scheduled about 16.7 ms (1/60 s) before the ball arrives.
      _snapTime = _animationStartTime + _definition.AnimationDelay - 0.016666668f;
      _releaseTime = _snapTime + StallDuration;
      _phase = StallTrickState.Phase.waitForAnimation;
      _buttonDown = false;
      _ignoreFail = false;

      // The snap window runs from 250 ms early to 300 ms late, with the perfect band collapsed
      // onto the snap time itself.
      Contexts.sharedInstance.meta.ReplaceCurrentTrickTimings(_snapTime - StallTrickState.tolerance, _snapTime, _snapTime, _snapTime + StallTrickState.tolerance + StallTrickState.toleranceBias);
    }

    public override void OnUpdate()
    {
      if(_isFailed) return;

      UnityEngine.Debug.LogWarning(_phase);

      switch(_phase)
      {
        case Phase.waitForAnimation:
          if(Time.time >= _animationStartTime)
          {
            KickerController.Instance.TriggerTrick(_parameters.side, Variant.Id);
            _phase = Phase.watForSnap;

            // Pick variant for all but first bounce
            this.Next.OnPickVariant();
          }
          break;

        case Phase.watForSnap:
          if(CheckSnap())
          {
            SnapBall();
            // If the player already holds the button, the hold starts at once; otherwise a press
            // is awaited until 300 ms after the snap.
            _phase = _buttonDown ? Phase.waitForRelease : Phase.waitForSnapTimeout;
            _timeoutTime = _snapTime + StallTrickState.toleranceBias + StallTrickState.tolerance;
          }
        break;

        case Phase.waitForSnapTimeout:
          if(Time.time >= _timeoutTime)
          {
            Fail(FailReason.LateHold, Time.time);
          }
        break;

        case Phase.waitForRelease:
          if(Time.time >= _releaseTime)
          {
            ReleaseBall();
            // Release happens on schedule. If the button is still down, letting go stays valid
            // until 300 ms after the release time; otherwise the trick is done.
            _phase = _buttonDown ? Phase.waitForReleaseTimeout : Phase.done;
            _timeoutTime = _releaseTime + StallTrickState.tolerance + StallTrickState.toleranceBias;
          }
        break;

        case Phase.waitForReleaseTimeout:
          if(Time.time >= _timeoutTime)
          {
            Fail(FailReason.LateRelease, Time.time);
          }
        break;
      }

      if(_phase == Phase.done)
      {
        // Reports the mean of the press offset (minus the bias) and the release offset. A press 80
        // ms after the snap gives 30 ms, and a release seen 10 ms late gives 10 ms, so 20 ms is
        // reported.
        Common.Manager<RoundManager>.Instance.ReportTrick(((_buttonDownTime - _snapTime - StallTrickState.toleranceBias) + (Time.time - _releaseTime)) * 0.5f);
        TrickManager.TrickDone();
      }

      // Until the snap, the ball is steered horizontally so it meets the snap point on time.
      if(_phase == Phase.waitForAnimation || _phase == Phase.watForSnap)
        SetBallXZVelocity(_snapTime - Time.time);
    }

    public override void ProcessButtonDown(bool isLeftClick)
    {
      base.ProcessButtonDown(isLeftClick);

      // Fail if not the right input for left / right trick
      if(isLeftClick != (_parameters.side == TrickSide.Left) && _definition.IsLeftOrRight)
      {
        Fail(FailReason.WrongInput, 0.0f);
        return;
      }

      _clickCount++;
      // Dual-button stalls judge only the second press.
      if(!_definition.IsLeftOrRight && _clickCount < 2)
        return;

      // The bias shifts the window later, so a press is accepted from 200 ms before to 300 ms
      // after the snap.
      float timing = Time.time - _snapTime - StallTrickState.toleranceBias;

      if(Mathf.Abs(timing) > StallTrickState.tolerance)
      {
        Fail(timing > 0.0f ? FailReason.LateHold : FailReason.EarlyHold, timing);
      }
      else
      {
        _buttonDown = true;
        _buttonDownTime = Time.time;
        Contexts.sharedInstance.meta.ReplaceCurrentTrickTimings(_releaseTime - StallTrickState.tolerance, _releaseTime - RoundManager.perfectTiming, _releaseTime + RoundManager.perfectTiming, _releaseTime + StallTrickState.tolerance + StallTrickState.toleranceBias);

        // Held
        RoundManager.OnStallTrickSnap.Invoke(_parameters.side);

        // A press that lands after the snap has already happened goes straight into the hold
        // phase.
        if(_phase == Phase.waitForSnapTimeout)
          _phase = Phase.waitForRelease;
      }
    }

    public override void ProcessButtonUp(bool isLeftClick)
    {
      // A release counts only after a press was accepted.
      if(!_buttonDown)
        return;

      float timing = Time.time - _releaseTime;

      // A release is accepted within 250 ms either side of the release time, with no bias.
      if(Mathf.Abs(timing) > StallTrickState.tolerance)
      {
        Fail(timing > 0.0f ? FailReason.LateRelease : FailReason.EarlyRelease, timing);
      }
      else
      {
        _buttonDown = false;

        if(_phase == Phase.waitForReleaseTimeout)
          _phase = Phase.done;
      }
    }

    public override TrickDefinition Definition
    {
      get { return _definition; }
    }

    public override float MinEntryTime
    {
      get { return _definition.AnimationDelay; }
    }

    public override TrickParameters Parameters
    {
      get { return _parameters; }
    }

    public override Vector3 DesiredBallPosition
    {
      get {
        Vector3 p = Variant.GetPosition(0);
        if(_definition.IsLeftOrRight) p.x *= _parameters.side == TrickSide.Left ? 1.0f : -1.0f;
        return KickerController.Instance.transformCached.TransformPoint(p);
      }
    }

    public float SnapTime
    {
      get { return _snapTime; }
    }

    public float ReleaseTime
    {
      get { return _releaseTime; }
    }

    public float StallDuration
    {
      get { return _definition.Duration; }
    }

    protected bool CheckSnap()
    {
      if(Time.time >= _snapTime)
        return true;

      // Within two smoothed frames of the snap time, this compares the ball's vertical gap to the
      // target now and on the next frame. A growing gap means the ball has passed its closest
      // point.
      if((_snapTime - Time.time) < 2.0f * Time.smoothDeltaTime)
      {
        // Snap early if the ball is moving away
        float currentY = Mathf.Abs(DesiredBallPosition.y - Ball.transformCached.position.y);
        float nextFrameY = Mathf.Abs(DesiredBallPosition.y - Ball.NextFramePosition.y);

        if(nextFrameY > currentY)
          return true;
      }

      return false;
    }

    //@hack: ball expander transform position is relative to the parent, therefore transformCached.position is shown in global scope..
    protected void SnapBall()
    {
      Common.Manager<KickerSounds>.Instance.BalanceTrick();
      Ball.UseGravity = false;
      Ball.Velocity = Vector3.zero;
      Ball.IsMoving = false;

      // When a bone is found for the target and limb, the ball is moved onto the target and
      // parented with its world pose kept. Otherwise it is only stopped in place.
      Transform t = KickerController.Instance.GetBone(_definition.Target, GetSubBodyPart(), !_definition.IsLeftOrRight);
      if(t != null)
      {
        Ball.transformCached.position = DesiredBallPosition;
        Ball.transformCached.SetParent(t, true);
      }
      else
      {
      }
    }

    protected SubBodyPart GetSubBodyPart()
    {
      // With mirroring on, a left-side stall uses the right limb and a right-side stall the left;
      // with mirroring off, the limb matches the side. Dual-button stalls use no specific limb.
      if(!_definition.IsLeftOrRight)
        return SubBodyPart.NONE;

      if((_parameters.side == TrickSide.Left && _definition.IsBodyMirrored) || (_parameters.side == TrickSide.Right && !_definition.IsBodyMirrored))
        return SubBodyPart.RIGHT;

      if((_parameters.side == TrickSide.Right && _definition.IsBodyMirrored) || (_parameters.side == TrickSide.Left && !_definition.IsBodyMirrored))
        return SubBodyPart.LEFT;

      return SubBodyPart.NONE;
    }

    protected void ReleaseBall()
    {
      Ball.UseGravity = true;
      Ball.IsMoving = true;
      Ball.MoveToNextTrick();

      // The graphics pose is captured before reparenting, because SetParent with false keeps local
      // values and can move the graphics in world space.
      Vector3 position = Ball.GraphicsTransform.position;
      Vector3 localPosition = Ball.GraphicsTransform.localPosition;
      Quaternion rotation = Ball.GraphicsTransform.rotation;

      Ball.transformCached.SetParent(Ball.Parent, false);
      Ball.transformCached.rotation = Quaternion.identity;
      // Resets the root's rotation and offsets the root by the child's local position so the
      // graphics stays at the captured point. The graphics rotation is then restored.
      Ball.transformCached.position = position - localPosition;
      Ball.GraphicsTransform.rotation = rotation;
    }

    protected void Fail(FailReason reason, float timing)
    {
      // A counted miss detaches the ball with its world pose kept. After the snap time the ball is
      // knocked away with a random drift; before it, the ball fades out.
      if(!_ignoreFail && Manager<RoundManager>.Instance.ReportMissedTrick(reason, timing))
      {
        Ball.UseGravity = true;
        Ball.IsMoving = true;
        Ball.transformCached.SetParent(Ball.Parent, true);

        if(Time.time > _snapTime)
          Ball.Velocity = new Vector3(Random.Range(-1.0f, 1.0f), 1.0f, 1.0f);
        else
          Ball.FadeOut();

        _isFailed = true;
        TrickManager.Fail();
      }
      else
      {
        // An uncounted miss steps past the timeout it came from so the trick goes on.
        switch(_phase)
        {
          case Phase.waitForSnapTimeout:
            _phase = Phase.waitForRelease;
          break;

          case Phase.waitForReleaseTimeout:
            _phase = Phase.done;
          break;
        }

        _ignoreFail = true;
      }
    }
  }
}
