/*
 * Base for every trick state. Subclasses supply timing and ball targets, while this class lazily
 * decides the next state, picks a variant that fits the space around the kicker, and steers the
 * ball. A state's variant is chosen when its predecessor calls OnPickVariant on it; the enter,
 * exit and update hooks default to doing nothing.
 */
using Zalvevex.AR;
using UnityEngine;
using UnityEngine.AI;

namespace Zalvevex {

  public abstract class TrickState
  {
    public abstract Vector3 DesiredBallPosition { get; }
    public abstract float MinEntryTime { get; }
    public abstract TrickDefinition Definition { get; }
    public abstract TrickParameters Parameters { get; }

    public TrickVariant Variant { get; protected set; }

    TrickState _nextState;

    public virtual void ProcessButtonUp(bool isLeftClick)
    {
    }

    public virtual void ProcessButtonDown(bool isLeftClick)
    {
      // Any press hides the trick-timing indicator; overriding states call this first.
      if(Contexts.sharedInstance.meta.hasShowTrickTimingsIndicator)
        Contexts.sharedInstance.meta.RemoveShowTrickTimingsIndicator();
    }

    public virtual void OnEnter()
    {
    }

    public virtual void OnExit()
    {
    }

    public virtual void OnPickVariant()
    {
      if(Definition.NumberOfVariants < 1)
        return;

      if(Definition.NumberOfVariants < 2)
      {
        Variant = Definition.DefaultVariant;
        return;
      }

      // Candidates are tested where the current trick leaves the kicker, using the distance from
      // there to the nearest nav mesh edge.
      Vector3 pos = TrickManager.CurrentState.EndAvatarPosition;
      NavMeshHit hit;
      NavMesh.FindClosestEdge(pos, out hit, NavMesh.AllAreas);

      var availableVariants = new System.Collections.Generic.List<int>(Definition.NumberOfVariants);

      // A variant's exit time must fit within the next state's slack between its desired
      // transition time and its minimum entry time. An idle next state imposes no limit.
      float allowedMoveDistance = this.Next is IdleTrickState ? float.PositiveInfinity : this.Next.DesiredTransitionTime - this.Next.MinEntryTime;

      for(int i=0;i<Definition.NumberOfVariants;i++)
      {
        var v = Definition.BounceVariants[i];

        if(v.CanBeRunAt(pos, hit.distance, this.Parameters.side) && v.ExitTime < allowedMoveDistance)
          availableVariants.Add(i);
      }

      // Picks at random among fitting variants. If none fit, it picks among any enabled variants,
      // and failing that it takes the first.
      if(availableVariants.Count > 0)
      {
        this.Variant = Definition.BounceVariants[availableVariants[Random.Range(0, availableVariants.Count)]];
      }
      else
      {
        for(int i=0;i<Definition.NumberOfVariants;i++)
        {
          var v = Definition.BounceVariants[i];

          if(v.IsEnabled)
            availableVariants.Add(i);
        }

        this.Variant = Definition.BounceVariants[availableVariants.Count > 0 ? availableVariants[Random.Range(0, availableVariants.Count)] : 0];
      }
    }

    public virtual void OnUpdate()
    {
    }

    public virtual UnityEngine.Vector3 EndAvatarPosition
    {
      get { return Zalvevex.Common.Manager<KickerController>.Instance.transformCached.localPosition; }
    }

    public virtual float MinExitTime
    {
      get
      {
        if(this.Variant == null)
          return 0f;
        return this.Variant.ExitTime;
      }
    }

    public float DesiredTransitionTime
    {
      get
      {
        switch(this.Parameters.speed)
        {
          case TrickSpeed.Slow:
            return Definition.Transition.slowTime;

          case TrickSpeed.Medium:
            return Definition.Transition.medTime;

          case TrickSpeed.Fast:
            return Definition.Transition.fastTime;

          // Unknown speeds fall back to the slow time.
          default:
            return Definition.Transition.slowTime;
        }
      }
    }

    public virtual TrickState Next
    {
      get
      {
        // The next state is created on first access from the strategy's evaluation of this state
        // and then cached, so repeated reads return the same state.
        if(_nextState == null)
        {
          TrickParameters parameters = Common.Manager<Zalvevex.TrickManager>.Instance.Strategy.Evaluate(this);
          _nextState = parameters.CreateState();
        }

        return _nextState;
      }
    }

    protected Zalvevex.BallController Ball
    {
      get { return Zalvevex.BallController.Instance; }
    }

    protected void SetBallXZVelocity(float timeToTouch)
    {
      Vector3 v = Ball.Velocity;
      Vector3 ballPosition = Ball.transformCached.position;

      // Only the horizontal velocity is set, so the ball closes the XZ gap in timeToTouch while y
      // is left to gravity. A 0.6 m gap with 0.3 s left gives 2 m/s.
      v.x = (DesiredBallPosition.x - ballPosition.x) / timeToTouch;
      v.z = (DesiredBallPosition.z - ballPosition.z) / timeToTouch;

      Ball.Velocity = v;
    }
  }
}
