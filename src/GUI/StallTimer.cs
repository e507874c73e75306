/*
 * Drives a radial countdown image that follows the ball on screen while a stall trick lasts. When
 * the trick state changes to a stall, it builds a DOTween sequence timed against the stall's snap
 * time. The image fades in shortly before the snap, then drains its fill over the stall duration.
 * A finished round pauses that sequence and fades the image out. Listeners are added in Start and
 * removed in OnGameRestart.
 */
using UnityEngine;
using DG.Tweening;
using Zenject;

namespace Zalvevex.GUI
{
	public class StallTimer : MonoBehaviour, IGameRestart
	{
		[SerializeField]
		protected float _startDelay = 0.5f;

		[SerializeField]
		protected UnityEngine.UI.Image _image;

		[SerializeField]
		protected Sprite _activeSprite;

		private RectTransform _transform;

		private Camera _mainCamera;

		private Sequence _currentSequence;

		private void Awake()
		{
			_transform = GetComponent<RectTransform>();
		}

		private void Start()
		{
			TrickManager.StateChanged.Add(HandleStateChanged);
			RoundManager.Finished.Add(HandleRoundFinish);

			_image.enabled = false;

			_mainCamera = Camera.main;
		}

		public void OnGameRestart()
		{
			TrickManager.StateChanged.Remove(HandleStateChanged);
			RoundManager.Finished.Remove(HandleRoundFinish);
		}

		private void HandleRoundFinish()
		{
			// Fades only when a sequence is running; an idle timer is left as it is.
			if (_currentSequence != null && _currentSequence.IsPlaying())
			{
				_currentSequence.Pause();
				_image.DOFade(0f, 0.3f);
			}

		}

		private void HandleStateChanged(TrickManager.StateChangeData data)
		{
			if (data.next is StallTrickState)
			{
				// A new stall replaces any running countdown, so the old sequence is paused first
				// and both cannot drive the same image.
				if (_currentSequence != null)
				{
					_currentSequence.Pause();
				}

				var s = data.next as StallTrickState;

				// The fill is reset to full and the alpha to zero so the fade-in starts from a
				// hidden, full circle.
				_image.fillAmount = 1f;

				var color = _image.color;
				color.a = 0f;
				_image.color = color;

				_currentSequence = DOTween.Sequence();

				// Sequence positions are relative to now. For example, SnapTime 1.2 s ahead and
				// _startDelay 0.5 give a fade-in at 0.7 s and a drain from 1.2 s for
				// StallDuration. If the delay is shorter than _startDelay, Max clamps the fade-in
				// to 0.
				var delay = s.SnapTime - Time.time;

				_currentSequence.InsertCallback(Mathf.Max(0f,delay - _startDelay),delegate{
					_image.enabled = true;
					_image.DOFade(1f, 0.3f).SetEase(Ease.Linear);
				});

				_currentSequence.Insert(delay, _image.DOFillAmount(0f, s.StallDuration)
									    .SetEase(Ease.Linear)
									    );

				// Clearing the field on completion lets HandleRoundFinish and the next stall treat
				// the timer as idle.
				_currentSequence.OnComplete(delegate{
					_image.enabled = false;
					_currentSequence = null;
				});

				_currentSequence.Play();


			}
		}

		/// <summary>
		/// Runs after the frame's movement so the anchors use the ball's final position. Viewport
		/// coordinates and anchors both span 0–1, so setting min and max to the same point pins the
		/// timer over the ball.
		/// </summary>
		private void LateUpdate()
		{
			if (_image.enabled == false)
			{
				return;
			}

			var viewportPoint = (Vector2)_mainCamera.WorldToViewportPoint(BallController.Instance.GraphicsTransform.position);

			_transform.anchorMin = viewportPoint;
			_transform.anchorMax = viewportPoint;
		}
	}
}
