/*
 * Keeps the alerts camera off until it is requested. A static event lets any caller toggle every
 * live instance through SetEnabled. A counter lets enable requests stack, so the camera switches
 * off only once the disables have caught up with the enables.
 */
using System;
using UnityEngine;

namespace Zalvevex
{
	public class AlertsCamera : MonoBehaviour, IGameRestart
	{
		private static event Action<bool> SetState;

		private Camera _camera;
		private int _enableCount;

		private void Awake()
		{
			_camera = GetComponent<Camera>();
			_camera.enabled = false;
			_enableCount = 0;
			SetState += AlertsCamera_SetState;
		}

		public void OnGameRestart()
		{
			OnDestroy();
		}

		private void OnDestroy()
		{
			SetState -= AlertsCamera_SetState;
		}

		private void AlertsCamera_SetState(bool isEnabled)
		{
			if (isEnabled)
			{
				_enableCount++;
			}

			if (!isEnabled)
			{
				_enableCount--;
				// Example: after two enables and one disable the count is 1, so the camera stays
				// on. The next disable brings the count to 0 and turns the camera off.
				if (_enableCount > 0)
				{
					return;
				}
			}

			_camera.enabled = isEnabled;
		}

		public static void SetEnabled(bool enabled)
		{
			SetState?.Invoke(enabled);
		}
	}
}
