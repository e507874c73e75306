/*
 * Defines a multi-bounce trick and creates a BounceTrickState to play it. Its bounce count equals
 * the number of timings, and listed bounce indices can be marked as mirrored.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zalvevex
{

  public class BounceTrick : TrickDefinition
  {
    [SerializeField]
    List<float> _bounceTimings;

    [SerializeField]
    List<int> _mirroredBounces;

    List<TrickVariant> _bounceVariants;

    protected void Start() {
      if(this.BounceVariants.Count < 1)
      {
      }
    }

    public override TrickState CreateState(TrickParameters parameters)
    {
      return new BounceTrickState(parameters, this);
    }

    public override int BounceCount
    {
      get { return _bounceTimings.Count; }
    }

    public List<float> BounceTimings
    {
      get { return _bounceTimings; }
      set { _bounceTimings = value; }
    }

    /// <summary>
    /// Bounce numbers are zero-based tap indices; the state passes clickCount - 1 to flip the
    /// button it expects.
    /// </summary>
    public bool IsBounceMirrored(int bounceNum)
    {
      return _mirroredBounces.Contains(bounceNum);
    }
  }
}
