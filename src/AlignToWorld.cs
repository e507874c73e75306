/*
 * Every frame, forces this object to face along the world-space vector worldForward, overriding
 * its rotation.
 */
using UnityEngine;

namespace Zalvevex {

  public class AlignToWorld : MonoBehaviour {
    public Vector3 worldForward;

    Transform _transform;

    void Start() {
      _transform = this.transform;
    }

    void Update() {
      _transform.forward = this.worldForward;
    }
  }
}
