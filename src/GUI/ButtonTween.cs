/*
 * Shrinks a button to 90% scale while pressed and returns it on release, raising onPointerDown and
 * onPointerUp. Presses on a non-interactable button are ignored and raise nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	[RequireComponent(typeof(Button))]
	public class ButtonTween : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		[Tooltip("if null - then the transform of attached gameobject will be used")]
		[SerializeField]
		protected RectTransform _target;
		private Button _button;

		private RectTransform _transform;

		private Tween _tweenDown;

		/// <summary>
		/// Empty default handlers let both events be invoked with no subscribers.
		/// </summary>
		public event System.Action onPointerDown = () => { };
		public event System.Action onPointerUp = () => { };

		private void Awake()
		{
			_button = GetComponent<Button>();
			_transform = _target != null ? _target : GetComponent<RectTransform>();
			// Built once and reused: kept after it completes, run on unscaled time so it works
			// while the game is paused, and held paused until a press.
			_tweenDown = _transform.DOScale(0.9f, 0.15f).SetAutoKill(false).SetUpdate(true).Pause();
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			if (!_button.interactable)
			{
				return;
			}

			_tweenDown.Restart(true);
			onPointerDown();
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			if (!_button.interactable)
			{
				return;
			}

			_tweenDown.PlayBackwards();
			onPointerUp();
		}
	}
}
