/*
 * Pointer down stamps the unscaled time and arms a flag, and Update fires once the hold time has
 * passed unless pointer up disarms it first. Unscaled time keeps it counting while timeScale is
 * zero.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Zalvevex.Common.GUI
{
	/// <summary>
	/// Invokes onLongPress once when the pointer is held down for the hold time.
	/// </summary>
	public class LongPressHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		[SerializeField]
		protected float _holdTime = 1f;

		public UnityEvent onLongPress = new UnityEvent();

		private bool _pressed;
		private float _pressTime;

		public void OnPointerDown(PointerEventData eventData)
		{
			_pressed = true;
			_pressTime = Time.unscaledTime;
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			_pressed = false;
		}

		private void Update()
		{
			if (_pressed && Time.unscaledTime - _pressTime >= _holdTime)
			{
				// Disarmed before invoking, so a continued hold fires only once per press.
				_pressed = false;
				onLongPress.Invoke();
			}
		}
	}
}
