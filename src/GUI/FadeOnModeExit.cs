/*
 * Fades a UI group out when the game leaves the configured state. The listed objects are switched
 * off at once, the main camera is enabled, raycasts stop and alpha tweens to 0 over 0.3 unscaled
 * seconds. Enabling the object restores full alpha, raycasts and the listed objects.
 */
using System.Collections.Generic;
using DG;
using DG.Tweening;
using UnityEngine;

namespace Zalvevex.GUI
{
	[RequireComponent(typeof(CanvasGroup))]
	public class FadeOnModeExit : MonoBehaviour, IGameStateListener
	{
		public GameState state;
		public List<GameObject> disableImmediate;
		protected CanvasGroup _canvasGroup;

		protected Camera _mainCamera;

		private void Awake ()
		{
			_canvasGroup = GetComponent<CanvasGroup>();
			_mainCamera = Camera.main;
		}

		private void OnEnable ()
		{
			_canvasGroup.alpha = 1;
			_canvasGroup.blocksRaycasts = true;
			foreach (GameObject go in disableImmediate)
			{
				go.SetActive(true);
			}

		}

		public void StateChanged (GameState prev, GameState current)
		{

			// Only leaving the state matters; entering it is ignored.
			if (prev != state)
			{
				return;
			}

			foreach (GameObject go in disableImmediate)
			{
				go.SetActive(false);
			}
			_mainCamera.enabled = true;
			_canvasGroup.blocksRaycasts = false;
			_canvasGroup.DOFade(0, 0.3f).SetUpdate(true);
		}
	}
}
