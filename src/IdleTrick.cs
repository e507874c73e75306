/*
 * Describes the resting trick between juggling runs: where the ball waits, how far the kicker may
 * wander before walking back, and the AR service handed to each IdleTrickState it creates.
 */
using Zalvevex.AR;
using UnityEngine;
using UnityEngine.AI;
using Zenject;

namespace Zalvevex {

  public class IdleTrick : TrickDefinition
  {
    public TrickDefinition firstTrick;
    public Vector3 ballPosition;

    public float goBackRadius = 0.5f;
    public float goBackDelay = 0.5f;
    public float edgeDistance = 0.2f;

    ARService _service;

    [Inject]
    protected void Init(Zalvevex.AR.ARService service)
    {
      this._service = service;
    }

    public override TrickState CreateState(TrickParameters parameters)
    {
      return new IdleTrickState(parameters, this, _service);
    }

    public override TrickState CreateState()
    {
      // The parameterless overload fills only the trick hash and leaves the other parameters at
      // their defaults.
      return new IdleTrickState(new TrickParameters() { trickHash = this.TrickHash }, this, _service);
    }

    public override string Id
    {
      get { return gameObject.name; }
    }

    public override int BounceCount
    {
      get { return 0; }
    }
  }
}
