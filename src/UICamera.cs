/*
 * On Init, hands the canvases of all subscenes to this camera. After one frame, each canvas on a
 * layer this camera renders switches to ScreenSpaceCamera with this camera set as its world
 * camera.
 */
using System.Linq;
using Zalvevex.Common;
using UnityEngine;
using System.Collections;

namespace Zalvevex
{

    public class UICamera : BaseInitializable
    {

        public override void Init()
        {
            if (!enabled)
            {
                return;
            }

            // The LINQ query is deferred, so the canvases are gathered only when Routine
            // enumerates them, after its frame wait.
            StartCoroutine(Routine(SubSceneManager.GetAllSubScenes()
                .SelectMany(s => s.Root.GetComponentsInChildren<Canvas>())));

        }

        IEnumerator Routine(System.Collections.Generic.IEnumerable<Canvas> canvases)
        {
            yield return null;

            Camera camera = GetComponent<Camera>();

            foreach (Canvas canvas in canvases)
            {
                // True when the canvas layer's bit is already in the culling mask; for example,
                // layer 5 is bit 32.
                if (camera.cullingMask == (camera.cullingMask | (1 << canvas.gameObject.layer)))
                {
                    canvas.renderMode = RenderMode.ScreenSpaceCamera;
                    canvas.worldCamera = camera;
                }
            }
        }

    }

}
