/*
 * Plays one multi-bounce trick in real time: it waits until the kicker animation must start, fires
 * each bounce at its scheduled time and judges the player's taps against it. OnEnter derives the
 * first contact time from the ball's flight. OnUpdate advances a phase machine through animation,
 * bounce, timeout and done. The tap handlers set flags that let the next DoBounce skip the timeout
 * wait. If the round manager does not count a miss, the state ignores all later failures and the
 * trick keeps playing.
 */
using UnityEngine;
using Zalvevex.Common;

namespace Zalvevex {

  public class BounceTrickState : TrickState {

    private enum Phase { watForBounce, waitForTimeout, waitForAnimation, done }

    const float inputTolerance = 0.12f; // ± 120 msec
    const float timeout = 0.05f; // 50 msec

    TrickParameters _parameters;
    BounceTrick _definition;
    int _bouncesDone = 0;
    bool _isFailed = false;

    Phase _phase;
    float _timeoutTime;
    int _clickCount;
    float _animationStartTime;
    float _bounceTime;
    float _lastBounceTime;
    Vector3 _referencePosition;
    bool _inputDone;
    TrickState _nextState;
    int _dualTapDetector;
    bool _ignoreFail;
    float _cachedTiming = 0;

    public BounceTrickState(TrickParameters parameters, BounceTrick definition)
    {
      _parameters = parameters;
      _definition = definition;
      _phase = BounceTrickState.Phase.waitForAnimation;
    }

    public override void OnEnter()
    {
      _cachedTiming = 0;
      // The first contact is when the ball in flight reaches the first bounce point's height, and
      // the animation starts BounceTimings[0] before it: 0.4 s to that height at time 10.0 with a
      // timing of 0.3 gives contact at 10.4 and animation start at 10.1.
      _bounceTime = Ball.GetTimeToHeight(DesiredBallPosition.y) + Time.time; // previous state's duration
      _animationStartTime = _bounceTime - _definition.BounceTimings[0];

      // Publishes the tap window for the indicator: an early edge 120 ms before contact, a perfect
      // band of plus or minus perfectTiming, and a late edge 50 ms after.
      Contexts.sharedInstance.meta.ReplaceCurrentTrickTimings(_bounceTime - BounceTrickState.inputTolerance, _bounceTime - RoundManager.perfectTiming, _bounceTime + RoundManager.perfectTiming, _bounceTime + BounceTrickState.timeout);
    }

    public override void OnUpdate()
    {
      if(_isFailed) return;

      switch(_phase)
      {
        case BounceTrickState.Phase.waitForAnimation:
          if(Time.time >= _animationStartTime)
          {
            KickerController.Instance.TriggerTrick(Parameters.side, Variant.Id);
            _referencePosition = KickerController.Instance.transformCached.localPosition;
            _phase = Phase.watForBounce;

            // Pick variant for all but first bounce
            this.Next.OnPickVariant();
          }
        break;

        case BounceTrickState.Phase.watForBounce:
          if(_bouncesDone < _definition.BounceCount && Time.time >= NextBounceTime)
            DoBounce();
        break;

        case BounceTrickState.Phase.waitForTimeout:
          if(Time.time >= _timeoutTime)
          {
            // A dual-tap trick that got fewer than two clicks counts as wrong input; every other
            // case counts as a late tap.
            Fail(_clickCount < 2 && !_definition.IsLeftOrRight ? FailReason.WrongInput : FailReason.LateTap);

            if(_ignoreFail)
              _phase = _bouncesDone < _definition.BounceCount ? Phase.watForBounce : Phase.done;
          }
        break;
      }

      // Until the animation starts, the ball is steered horizontally so that it arrives over the
      // first bounce point at contact time.
      if(_phase == BounceTrickState.Phase.waitForAnimation)
        SetBallXZVelocity(_bounceTime - Time.time);

      if(_phase == BounceTrickState.Phase.done)
        TrickManager.TrickDone();
    }

    public override void ProcessButtonDown(bool isLeftClick)
    {
      base.ProcessButtonDown(isLeftClick);

      if(_definition.IsLeftOrRight)
        ProcessSingleTap(isLeftClick);
      else
        ProcessDualTap(isLeftClick);
    }

    public override TrickDefinition Definition
    {
      get { return _definition; }
    }

    public override float MinEntryTime
    {
      get { return _definition.BounceTimings[0]; }
    }

    public override TrickParameters Parameters
    {
      get { return _parameters; }
    }

    public override Vector3 DesiredBallPosition
    {
      get
      {
        // While bounces remain, the target is the variant's kicker-local point for the current
        // bounce. Its x is flipped for right-side left/right tricks, and the point is converted to
        // world space.
        if(_bouncesDone < _definition.BounceCount)
        {
          Vector3 p = Variant.GetPosition(_bouncesDone);
          if(_definition.IsLeftOrRight) p.x *= Parameters.side == TrickSide.Left ? 1.0f : -1.0f;
          return KickerController.Instance.transformCached.TransformPoint(p);
        }

        return TrickManager.CurrentState.Next.DesiredBallPosition;
      }
    }

    public override Vector3 EndAvatarPosition
    {
      get { return _referencePosition + Variant.MoveDelta(Parameters.side); }
    }

    public float NextBounceTime
    {
      get { return _bounceTime; }
    }

    protected void DoBounce()
    {
      _lastBounceTime = _bounceTime;
      _bouncesDone++;

      _timeoutTime = Time.time + BounceTrickState.timeout;
      Common.Manager<Zalvevex.BallSounds>.Instance.OnBodyPart(_definition.Target);

      if(_bouncesDone < _definition.BounceCount)
      {
        // Later bounces are scheduled from the animation start, not from the previous bounce:
        // timings 0.3 and 0.8 with a start at 10.1 put bounce two at 10.9.
        _bounceTime = _animationStartTime + _definition.BounceTimings[_bouncesDone];
        Ball.MoveToPosition(DesiredBallPosition, _bounceTime - Time.time);
      }
      else
      {
        Ball.MoveToNextTrick(EndAvatarPosition - KickerController.Instance.transformCached.localPosition);
      }

      Ball.Rotate();

      // If the tap already arrived or failures are being ignored, the state moves straight on.
      // Otherwise it waits 50 ms for a late tap. Clearing _inputDone makes each bounce need its
      // own tap.
      _phase = (_inputDone || _ignoreFail) ? (_bouncesDone < _definition.BounceCount ? Phase.watForBounce : Phase.done) : Phase.waitForTimeout;
      _inputDone = false;
    }

    protected void Fail(FailReason reason)
    {
      if(!_ignoreFail && Manager<RoundManager>.Instance.ReportMissedTrick(reason, _cachedTiming))
      {
        // A miss while contact is still more than 20 ms away fades the ball out; a late tap knocks
        // the ball away with a random sideways drift.
        if(_bounceTime - Time.time > 0.02f  && reason != FailReason.LateTap)
          Ball.FadeOut();
        else
          Ball.Velocity = new Vector3(Random.Range(-1.0f, 1.0f), 1.0f, 1.0f);

        _isFailed = true;
        TrickManager.Fail();
      }
      else
      {
        _ignoreFail = true;
      }
    }

    protected void ProcessSingleTap(bool isLeftClick)
    {
      _clickCount++;

      float time = Time.time;
      float timescale = Time.timeScale; //@HACK: because the editor time is different than the state time
      // During the timeout phase the bounce has already passed, so the tap is measured against it;
      // otherwise it is measured against the upcoming bounce. A negative value means early.
      float timing = time - (_phase == Phase.waitForTimeout ? _lastBounceTime : _bounceTime);

      _cachedTiming = timing;

      // The expected button is left for a left-side trick and right for a right-side one. Bounces
      // listed as mirrored swap the expected button.
      bool isWrongSide = isLeftClick != ((Parameters.side == TrickSide.Left) == !_definition.IsBounceMirrored(_clickCount - 1));

      // Both tolerances are divided by timeScale, so at half speed the window widens from
      // -120..+50 ms to -240..+100 ms.
      if(timing < -BounceTrickState.inputTolerance / timescale || timing > BounceTrickState.timeout/timescale || isWrongSide)
      {
        Fail(isWrongSide ? FailReason.WrongInput : (timing < 0f ? FailReason.EarlyTap : FailReason.LateTap));
        return;
      }
      else
      {
        Zalvevex.Common.Manager<RoundManager>.Instance.ReportTrick(timing);

        // On success, the trick finishes if all bounces are done. If the bounce already passed,
        // the state resumes waiting; otherwise the tap is marked so DoBounce skips its timeout.
        if(_bouncesDone >= _definition.BounceCount)
          TrickManager.TrickDone();
        else if(_phase == Phase.waitForTimeout)
          _phase = Phase.watForBounce;
        else
          _inputDone = true;
      }
    }

    protected void ProcessDualTap(bool isLeftClick)
    {
      _clickCount++;

      // A left click adds one and a right click subtracts one, so the balance is zero only when
      // both buttons were pressed equally often. The first click is never judged.
      _dualTapDetector += isLeftClick ? 1 : -1;

      if(_clickCount < 2)
        return;

      float time = Time.time;
      float timing = time - (_phase == Phase.waitForTimeout ? _lastBounceTime : _bounceTime);

      _cachedTiming = timing;

      bool notBothButtons = (_dualTapDetector != 0);

      if(timing < -BounceTrickState.inputTolerance / Time.timeScale  || timing > BounceTrickState.timeout / Time.timeScale  || notBothButtons)
      {
        Fail(notBothButtons ? FailReason.WrongInput : (timing < 0f ? FailReason.EarlyTap : FailReason.LateTap));
        return;
      }
      else
      {
        Zalvevex.Common.Manager<RoundManager>.Instance.ReportTrick(timing);

        if(_bouncesDone >= _definition.BounceCount)
          TrickManager.TrickDone();
        else if(_phase == Phase.waitForTimeout)
          _phase = Phase.watForBounce;
        else
          _inputDone = true;
      }
    }
  }
}
