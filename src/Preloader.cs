/*
 * Warms up its own game object: Init activates it and hands it to the GPU asset preloader. A
 * coroutine then waits one frame and the end of the next frame before destroying the object.
 */
using System.Collections;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
    public class Preloader : BaseInitializable
    {
        public override void Init() {
            gameObject.SetActive(true);
            Manager<AssetGPULoader>.Instance.PreLoadObject(gameObject);

            StartCoroutine(DestroyRutine());
        }

        IEnumerator DestroyRutine() {
            yield return null; //For animation to start
            yield return new WaitForEndOfFrame(); //For shaders to be compiled
            Destroy(gameObject);
        }
    }
}
