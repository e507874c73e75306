/*
 * Powerups panel that registers itself as a view on a new UI entity flagged isPowerupsPanel. When
 * opened or closed, it fades its CanvasGroup in or out over 0.2 seconds and toggles whether it
 * accepts interaction.
 */
using DG.Tweening;
using UI;
using UnityEngine;
using Zenject;

namespace Zalvevex.GUI
{
	public class ConsumableConsumeList : MonoBehaviour, IView, IPanelView
	{
		protected CanvasGroup _canvasGroup;

		protected Tween _fadeInTween;
		protected Tween _fadeOutTween;

		private void Awake ()
		{
			_canvasGroup = GetComponent<CanvasGroup>();
			_canvasGroup.alpha = 1f;

			// The tweens are kept after completing so Open and Close can restart them.
			_fadeOutTween = _canvasGroup.DOFade(0f, 0.2f).SetAutoKill(false).Pause();
			_fadeInTween = _canvasGroup.DOFade(1f, 0.2f).SetAutoKill(false).Pause();
		}

		[Inject]
		private void Init (Contexts contexts)
		{
			UiEntity entity = contexts.ui.CreateEntity();
			entity.AddView(this);
			entity.isPowerupsPanel = true;
		}

		void IPanelView.Open ()
		{
			_fadeInTween.Restart(true);
			_canvasGroup.interactable = true;
		}

		void IPanelView.Close ()
		{
			// Skips the fade when the panel is already fully transparent.
			if (_canvasGroup.alpha <= 0f)
			{
				return;
			}

			_fadeOutTween.Restart(true);
			_canvasGroup.interactable = false;
		}
	}
}
