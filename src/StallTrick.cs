/*
 * Configures a stall, where the ball is held on a body part. It sets the delay from animation
 * start to the snap and how long the hold lasts. For left/right tricks, it also sets whether the
 * limb used is opposite the screen side. The stall counts as one bounce and creates a
 * StallTrickState.
 */
using UnityEngine;
using Zalvevex.Common.PropertyDrawers;
using Zalvevex.Common;

namespace Zalvevex {

  public class StallTrick : TrickDefinition
  {
    [SerializeField, Tooltip("Time since animation start to ball snap")]
    protected float _animationDelay;

    [SerializeField, Tooltip("How long the ball should be snapped?")]
    protected float _stallTime;

    [SerializeField]
    [Toggle("_isLeftOrRight"), Tooltip("False - Left feet is no the left side of the screen; true - otherwise")]
    protected bool _isBodyMirrored = true;

    public float EntryTime
    {
      get { return _animationDelay; }
    }

    public override TrickState CreateState(TrickParameters parameters)
    {
      return new StallTrickState(parameters, this);
    }

    public override int BounceCount
    {
      get { return 1; }
    }

    public float Duration
    {
      get { return _stallTime; }
    }

    public float AnimationDelay
    {
      get { return _animationDelay; }
    }

    public bool IsBodyMirrored
    {
      get { return _isBodyMirrored; }
    }
  }
}
