/*
 * Moves this object to the inspector-set local position on Awake.
 */
using UnityEngine;

public class ChangePositionForAndroid : MonoBehaviour {

    public Vector3 newPosition;

    void Awake()
    {
        transform.localPosition = newPosition;
    }
}
