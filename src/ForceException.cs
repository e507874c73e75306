/*
 * Throws a test exception from a coroutine after waiting delay seconds from Start.
 */
using UnityEngine;

public class ForceException : MonoBehaviour {
    public float delay;

    void Start () {
        StartCoroutine(Crash());
    }

    System.Collections.IEnumerator Crash () {
        yield return new WaitForSeconds (delay);
        throw new System.Exception ("test exception");
    }
}
