using System.Collections;
using UnityEngine;

namespace Zalvevex
{
	public class CanvasFindUICamera : MonoBehaviour
	{
		void Awake()
		{
			StartCoroutine(Coroutine());
		}

		IEnumerator Coroutine()
		{
			// Waits a frame so cameras set up in other Awake calls are found.
			yield return null;

			var cameras = FindObjectsOfType<Camera>();
			var canvas = GetComponent<Canvas>();

			foreach (var camera in cameras)
			{
				// проверяем подходящ ли нашему канвасу эта камера, 
				// она должна уметь рендерить хотябы один слой с канваса.
				// и пропускаем предварительную камеру.
				if (camera.cullingMask == (camera.cullingMask | (1 << canvas.gameObject.layer)) &&
						!camera.CompareTag("PrewarmCamera"))
				{
					canvas.renderMode = RenderMode.ScreenSpaceCamera;
					canvas.worldCamera = camera;
					yield break;
				}
			}
		}
	}
}
