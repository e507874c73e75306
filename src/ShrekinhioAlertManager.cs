/*
 * Extends the common alert manager with the animation prefabs used by the award and alert classes.
 * It switches the alerts panel and camera on around each display. ShowAlert and ShowAll enable
 * both before showing and disable them in the completion callback. This keeps the camera's counter
 * balanced when alerts nest, as an item pack does.
 */
using Zalvevex.Common.GUI;

using UnityEngine;

using Zenject;

namespace Zalvevex
{
	internal class ShrekinhioAlertManager : Zalvevex.Common.AlertManager
	{
		public static ShrekinhioAlertManager Instance
		{
			// Returns null if the registered manager is a different AlertManager type.
			get { return Zalvevex.Common.Manager<Zalvevex.Common.AlertManager>.Instance as ShrekinhioAlertManager; }
		}

		public OneAwardAnimation oneAwardAnimationPrefab;

		public ItemAwardAnimation itemAwardAnimationPrefab;

		public SplashAnimationString awardsPackAnimationPrefab;

		public SplashAnimationString itemPackAnimationPrefab;

		public SplashAnimationString questDoneAnimation;

		public NewTrickAnimation newTrickAnimation;

		public LevelUpAnimation levelUpAnimation;

		public MatchAlertAnimation matchAlertAnimation;

		public float adsAfterAlertDelay = 15f;

		public void ShowAlert(Zalvevex.Common.Alert alert, System.Action completed = null)
		{
			AlertsPanel.Instance.SetEnabled(true);
			AlertsCamera.SetEnabled(true);
			alert.Show(() =>
			{
				AlertsPanel.Instance.SetEnabled(false);
				AlertsCamera.SetEnabled(false);
				if (completed != null)
				{
					completed.Invoke();
				}
			});
		}

		public override void ShowAll(System.Action completed = null)
		{
			// An empty queue enables nothing and completes at once.
			if (AlertQueue.Count > 0)
			{
				AlertsPanel.Instance.SetEnabled(true);
				AlertsCamera.SetEnabled(true);
				base.ShowAll(() =>
				{
					AlertsPanel.Instance.SetEnabled(false);

					AlertsCamera.SetEnabled(false);
					if (completed != null)
					{
						completed.Invoke();
					}

				});
			}
			else if (completed != null)
			{
				completed.Invoke();
			}
		}
	}
}
