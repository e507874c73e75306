/*
 * Shows hand and ring hints on the left, right or both sides that show the player when to tap or
 * hold for the next trick. When its parent panel opens, it registers itself as the trick indicator
 * in the meta context and hides all images; when the panel closes, it unregisters. Idicate is
 * called on each trick state change. It reads the upcoming bounce or stall time, then fills a
 * DOTween sequence with timed callbacks and tweens through TweenBounce or TweenStall. A center
 * trick animates both hands.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using DG.Tweening;
using System.Collections.Generic;
using Zalvevex.Common.GUI;
using Zalvevex.Common;
using Zalvevex.Onboarding;

namespace Zalvevex.GUI
{
	public class TapIndicator : MonoBehaviour, ITrickIndicator
	{
		public Image leftTap;
		public Image rightTap;

		public Image leftCircle;
		public Image rightCircle;

		public Sprite handUp;
		public Sprite handDown;

		public int showUntilStage;
		public List<int> tapStages;
		public List<int> headStages;
		public List<int> stallStages;

		private Transform _leftCircleTransform;
		private Transform _rightCircleTransform;

		private Sequence _sequence;

		[Inject]
		private Contexts _contexts;

		private Panel _parentPanel;

		void Awake()
		{
			_leftCircleTransform = leftCircle.transform;
			_rightCircleTransform = rightCircle.transform;

			_parentPanel = GetComponentInParent<Panel>();
			// Subscribed in Awake and unsubscribed in OnDestroy, so the panel holds no handler for
			// a destroyed indicator.
			_parentPanel.Opened += OnParentOpened;	
			_parentPanel.Closed += OnParentClosed;
		}

		void OnParentClosed ()
		{
			// The component is removed only when one is present, which avoids removing one that
			// was never added.
			if (!_contexts.meta.hasTrickIndicator)
				return;
			
			_contexts.meta.RemoveTrickIndicator();
		}

		void OnParentOpened ()
		{
			_contexts.meta.ReplaceTrickIndicator(this);	

			rightTap.color = leftTap.color = new Color(1f,1f,1f,0f);
			rightTap.enabled = leftTap.enabled = false;
			rightCircle.enabled = leftCircle.enabled = false;
		}

		void OnDestroy()
		{
			_parentPanel.Opened -= OnParentOpened;
			_parentPanel.Closed -= OnParentClosed;
		}

		public void Idicate(TrickState prev, TrickState next)
		{
			// Idle states produce no hint; only bounce and stall states reach the timing code
			// below.
			if (next is IdleTrickState)
				return;
			
			if (next is IdleTrickState && prev is StallTrickState)
			{
				FadeOutAll();
			}

			// Publishes the trick's side so that other systems can show their timing indicators
			// for it.
			Contexts.sharedInstance.meta.ReplaceShowTrickTimingsIndicator(next.Parameters.side);

			var bounceTrickState = next as BounceTrickState;

			var stallTrickState = next as StallTrickState;

			// Times are seconds from now: the next bounce for a bounce trick, otherwise the
			// stall's snap time. A stall's hold lasts 0.1 s less than StallDuration.
			var bounceTime = bounceTrickState != null ? bounceTrickState.NextBounceTime - Time.time : stallTrickState.SnapTime - Time.time;
			var duration = bounceTrickState != null ? 0.1f : stallTrickState.StallDuration - 0.1f;

			_sequence = DOTween.Sequence();

			if (bounceTrickState != null)
			{
				if (next.Parameters.side == TrickSide.Center || next.Parameters.side == TrickSide.Left)
					TweenBounce(leftTap, leftCircle, _leftCircleTransform, bounceTime);
				
				if (next.Parameters.side == TrickSide.Center || next.Parameters.side == TrickSide.Right)
					TweenBounce(rightTap, rightCircle, _rightCircleTransform, bounceTime);
			}
			else
			{
				if (next.Parameters.side == TrickSide.Center || next.Parameters.side == TrickSide.Left)
					TweenStall(leftTap, leftCircle, _leftCircleTransform, bounceTime, duration);
				
				if (next.Parameters.side == TrickSide.Center || next.Parameters.side == TrickSide.Right)
					TweenStall(rightTap, rightCircle, _rightCircleTransform, bounceTime, duration);
			}

			_sequence.Play();
		}

		private void FadeOutAll()
		{
			_sequence.Pause();

			_sequence = DOTween.Sequence();

			_sequence.Insert(0, leftTap.DOFade(0f, 0.1f));
			_sequence.Insert(0, rightTap.DOFade(0f, 0.1f));
			_sequence.Insert(0, leftCircle.DOFade(0f, 0.1f));
			_sequence.Insert(0, rightCircle.DOFade(0f, 0.1f));

			_sequence.OnComplete(delegate{
				leftCircle.enabled = rightCircle.enabled = leftTap.enabled = rightTap.enabled = false;
			});

			_sequence.Play();
		}

		/// <summary>
		/// A tap hint timed around bounceTime. For bounceTime 1.0: the hand appears at 0.8 and
		/// fades in for 0.1 s. At 0.89 the ring is reset to white and scale 1. From 0.9 to 1.1 the
		/// ring grows to 2.5 while it fades. The hand fades from 1.0, and both are disabled at
		/// 1.15.
		/// </summary>
		private void TweenBounce(Image img, Image circle, Transform circleTransform, float bounceTime)
		{
			_sequence.InsertCallback(bounceTime - 0.2f, delegate{
				img.enabled = true;
				img.sprite = handDown;
			});
			_sequence.Insert(bounceTime - 0.2f, img.DOFade(1f, 0.1f).SetEase(Ease.InCubic));
			
			_sequence.InsertCallback(bounceTime - 0.11f, delegate{
				img.sprite = handDown;
				circle.enabled = true;
				circle.color = Color.white;
				
				// The scale is reset on every use because the previous burst left the ring at 2.5.
				circleTransform.localScale = Vector3.one;
			});
			_sequence.Insert(bounceTime - 0.1f, circle.DOFade(0f, 0.2f).SetEase(Ease.InCubic));
			_sequence.Insert(bounceTime - 0.1f, circleTransform.DOScale(2.5f, 0.2f).SetEase(Ease.OutQuad));
			
			_sequence.Insert(bounceTime, img.DOFade(0f, 0.15f).SetEase(Ease.InCubic));
			
			_sequence.InsertCallback(bounceTime + 0.15f,delegate{
				img.enabled = false;
				circle.enabled = false;
			});
		}

		/// <summary>
		/// A hold hint. The ring starts transparent at 2.5 scale and closes to 1 as it fades in,
		/// the hand switches to pressed 0.1 s before startTime, and everything releases at
		/// startTime + duration. For startTime 0.5 and StallDuration 1.0 (duration 0.9): appear
		/// 0.3, pressed 0.4, release 1.4, disabled 1.5.
		/// </summary>
		private void TweenStall(Image img, Image circle, Transform circleTransform, float startTime, float duration)
		{
			_sequence.InsertCallback(startTime - 0.2f, delegate{
				img.enabled = true;
				img.sprite = handUp;
			});
			_sequence.Insert(startTime - 0.2f, img.DOFade(1f, 0.1f).SetEase(Ease.Linear));

			_sequence.InsertCallback(startTime - 0.2f, delegate{
				circle.color = new Color(1f,1f,1f,0f);
				circle.enabled = true;
				circleTransform.localScale = Vector3.one * 2.5f;
			});

			_sequence.Insert(startTime - 0.2f, circle.DOFade(1f, 0.1f).SetEase(Ease.Linear));
			_sequence.Insert(startTime - 0.2f, circleTransform.DOScale(1f, 0.1f).SetEase(Ease.InQuad));

			_sequence.InsertCallback(startTime - 0.1f, delegate{
				img.sprite = handDown;
			});

			_sequence.Insert(startTime + duration, circle.DOFade(0f, 0.1f).SetEase(Ease.InCubic));
			_sequence.Insert(startTime + duration, circleTransform.DOScale(2.5f, 0.15f).SetEase(Ease.OutQuad));

			_sequence.Insert(startTime + duration, img.DOFade(0f, 0.1f).SetEase(Ease.Linear));

			// The sprite goes back to the open hand at release time, so the fading image shows the
			// hand letting go.
			_sequence.InsertCallback(startTime + duration, delegate {
				img.sprite = handUp;
			});
			
			_sequence.InsertCallback(startTime + duration + 0.1f,delegate{
				img.enabled = false;
				circle.enabled = false;
			});
			
			_sequence.Play();
		}
	}
}
