/*
 * Forwards presses on a UI element to the customization camera, starting the drag on press and
 * ending it on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Zalvevex
{
	public class CameraRotateButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		private CustomizationCamera _cameraScript;

		void Awake()
		{
			_cameraScript = FindObjectOfType<CustomizationCamera>();
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			_cameraScript.BeginDrag();
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			_cameraScript.EndDrag();
		}

		private void OnDisable()
		{
			 // Ending the drag here keeps the camera out of drag mode if the button is hidden
			 // mid-press.
			 _cameraScript.EndDrag();
		}
	}
}
