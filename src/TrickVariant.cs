/*
 * Holds one way of performing a trick: bounce positions, exit time and kicker movement. Each value
 * is either the variant's own or taken from the parent trick's default variant, depending on the
 * override flags. The parent trick is found lazily in the hierarchy, and CanBeRunAt lets state
 * code reject variants whose movement would not fit around the kicker.
 */
using Zalvevex.AR;
using UnityEngine;
using Zenject;

namespace Zalvevex {

  public class TrickVariant : MonoBehaviour
  {
    [System.Serializable]
    public class OverrideConf
    {
      /// <summary>
      /// FormerlySerializedAs lets data saved under the listed names load into these flags.
      /// </summary>
      [UnityEngine.Serialization.FormerlySerializedAs("overrides.exitTime")] public bool exitTime = false;
      [UnityEngine.Serialization.FormerlySerializedAs("overrides.position")]  public bool position = false;
      [UnityEngine.Serialization.FormerlySerializedAs("overrides.movement")] public bool movement = false;
    }

    [SerializeField] protected int _id;
    [SerializeField] protected OverrideConf _overrides;
    [SerializeField] protected System.Collections.Generic.List<UnityEngine.Vector3> _bouncePositions;
    [Tooltip("How long should we stay in this state since the ball release?")]
    [SerializeField] protected float _exitTime;
    [SerializeField] protected Vector3 _moveDelta;
    [SerializeField] protected System.Collections.Generic.List<Color> _gizmos;
    [SerializeField] protected bool _isEnabled = true;

    [Inject]
    ARService _service;

    TrickDefinition _trick;
    float _moveDistance;

    void Awake()
    {
      // Cached once in Awake from the serialized move delta.
      _moveDistance = _moveDelta.magnitude;
    }

    void OnDrawGizmosSelected()
    {
      // Draws only for enabled variants that have their own positions or an id of zero or below.
      // It draws one sphere per bounce, raised 0.1 above the point, so both lists need at least
      // BounceCount entries.
      if(((_overrides == null || !_overrides.position) && _id > 0) || (this.Trick == null || !IsEnabled || _gizmos == null || _bouncePositions == null))
        return;

      for (int i = 0; i < this.Trick.BounceCount; i++)
      {
        UnityEngine.Gizmos.color = _gizmos[i];
        UnityEngine.Gizmos.DrawWireSphere(_bouncePositions[i] + (UnityEngine.Vector3.up * 0.1f), 0.11f);
      }
    }

    public int Id
    {
      get { return _id; }
    }

    public bool IsEnabled
    {
      get { return _isEnabled; }
    }

    public TrickDefinition Trick
    {
      get
      {
        if(_trick == null)
          _trick = GetComponentInParent<TrickDefinition>();
        return _trick;
      }
    }

    public OverrideConf Overrides
    {
      get { return _overrides; }
    }

    public Vector3 GetPosition(int bounceNum)
    {
      if(_overrides.position)
        return _bouncePositions[bounceNum];

      // Without a position override, the default variant's list is read, so that list must hold an
      // entry for every bounce.
      return this.Trick.DefaultVariant._bouncePositions[bounceNum];
    }

    public System.Collections.Generic.List<Vector3> BouncePositions
    {
      get { return _bouncePositions; }
    }

    public float ExitTime
    {
      get
      {
        if(_overrides.exitTime)
          return _exitTime;

        return this.Trick.DefaultVariant._exitTime;
      }
    }

    public Vector3 MoveDelta(TrickSide side)
    {
      Vector3 result = _overrides.movement ? _moveDelta : this.Trick.DefaultVariant._moveDelta;
      // Right-side left/right tricks flip x to mirror the movement.
      if(this.Trick.IsLeftOrRight)
        result.x *= side == TrickSide.Left ? 1.0f : -1.0f;
      return result;
    }

    public bool CanBeRunAt(Vector3 position, float allowedMoveDistance, TrickSide side)
    {
      if(!this.IsEnabled)
        return false;

      if(_service.IsAR)
        return true;

      // The second argument is compared with this variant's travel length; TrickState passes the
      // distance to the nearest nav mesh edge.
      if(MoveDistance < allowedMoveDistance)
        return true;

      // Movement pointing back toward the origin is allowed even when long: at (1, 0, 0), a delta
      // of (-0.5, 0, 0) gives a dot product of 0.5.
      if(Vector3.Dot(-position, MoveDelta(side)) > 0.0f)
        return true;

      return false;
    }

    public float MoveDistance
    {
      get { return _moveDistance;}
    }
  }
}
