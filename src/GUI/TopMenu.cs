/*
 * Shows the top menu only while a panel carrying _panelTag is open. Init subscribes to every panel
 * opening and builds a paused fade-to-zero tween. Each opening then sets interactivity and plays
 * that tween forward to hide the menu or backwards to show it. Store buttons follow a static flag
 * shared by all instances; SetInteractable sets it, and it takes effect at the next panel opening.
 */
using DG.Tweening;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using UnityEngine;

namespace Zalvevex.GUI
{
	public class TopMenu : BaseInitializable, IGameRestart
	{
		[SerializeField] protected string _panelTag;
		[SerializeField] protected GameObject[] _storeButtons;

		private Tween _fadeTween;
		private CanvasGroup _canvasGroup;
		private bool _initialized;
		private static bool _interactable;
		private GameStateService _gameStateService;

		public TopMenu()
		{
		}

		public override void Init()
		{
			PanelManager.PanelOpened += HandlePanelOpened;
			_canvasGroup = GetComponent<CanvasGroup>();
			_fadeTween = _canvasGroup.DOFade(0, 0.3f).SetAutoKill(false).Pause();
			_interactable = true;
		}

		public void OnGameRestart()
		{
			PanelManager.PanelOpened -= HandlePanelOpened;
		}

		[Zenject.Inject]
		private void Inject(GameStateService gameStateService)
		{
			_gameStateService = gameStateService;
		}

		private void HandlePanelOpened(PanelOpenData data)
		{
			CheckState(data.openedPanel);
		}

		private void CheckState(Panel openedPanel)
		{
			if (openedPanel == null)
				return;
			if (openedPanel.HasTag(_panelTag))
			{
				_canvasGroup.interactable = true;
				_canvasGroup.blocksRaycasts = true;
				// Only a partly or fully hidden menu animates back; a fully visible one just halts
				// the tween.
				if (_canvasGroup.alpha < 1)
					_fadeTween.PlayBackwards();
				else
					_fadeTween.Pause();
			}
			else
			{
				_canvasGroup.interactable = false;
				_canvasGroup.blocksRaycasts = false;
				if (_canvasGroup.alpha > 0)
					_fadeTween.Restart(true);
				else
					_fadeTween.Pause();
			}
			foreach (GameObject go in _storeButtons)
				go.SetActive(_interactable);
		}

		private void OnDisable()
		{
		}

		public static void SetInteractable(bool isInteractable)
		{
			_interactable = isInteractable;
		}
	}
}
