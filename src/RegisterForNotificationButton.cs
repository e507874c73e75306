/*
 * Forwards a UI call to the injected NotificationService's AskForNotifications.
 */
using UnityEngine;
using Zenject;

namespace Zalvevex {
	public class RegisterForNotificationButton : MonoBehaviour {
		[Inject] private NotificationService _service;

		public void RegisterForNotifications() {
			_service.AskForNotifications();
		}
	}
}
