/*
 * Displays the player's level, name and progress within the current level as a fill bar, updating
 * on storage load, username change, experience gain and level-up. Gains from the replay source
 * animate at once. Other gains are queued and played when the frame-view Refresh runs, and Awake
 * registers this view on a UI entity for that. Animated counts go through the Points setter, which
 * also updates the fill.
 */
using DG.Tweening;
using Entitas;
using System;
using System.Collections.Generic;
using Zalvevex.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public class ExperienceBar : MonoBehaviour, IGameRestart, IView, IFrameView
	{
		public Image fill;
		public TextMeshProUGUI levelLabel;
		public TextMeshProUGUI pointsLabel;
		public TextMeshProUGUI nameLabel;
				
		/// <summary>
		/// Holds points within the current level, not the total; this is the backing store for
		/// Points.
		/// </summary>
		int _pointCache;

		Transform _particleTransform;
		AddCurrencyAnimation _animation;

		/// <summary>
		/// Static so any caller can set where the currency animation starts; the next animation
		/// consumes it and clears it.
		/// </summary>
		private static Transform _clickSource;
		public float perfectAnimationDelay = 0.3f;
		const float _expAimationTime = 0.5f;

		Queue<ExpPointGainData> _scheduled = new Queue<ExpPointGainData>();

		[Zenject.Inject]
		private Contexts _context;

		void Awake()
		{
			PersistentStorage.Loaded.Add(Refresh);
			ExperienceManager.PointsGained += ExpGain;
			ExperienceManager.LeveledUp += HandleLevelUp;
			Manager<UserManager>.Instance.UsernameChanged += Refresh;
			_animation = GetComponent<AddCurrencyAnimation>();

			UiEntity entity = _context.ui.CreateEntity();
			entity.AddView(this);
			entity.isEndlessResultFrame = true;

			Refresh();
		}	

		public void OnGameRestart()
		{
			PersistentStorage.Loaded.Remove(Refresh);
			ExperienceManager.PointsGained -= ExpGain;
			ExperienceManager.LeveledUp -= HandleLevelUp;
			Manager<UserManager>.Instance.UsernameChanged -= Refresh;
		}

		void HandleLevelUp(LevelUpData obj)
		{
			levelLabel.text = ExperienceManager.Level.ToString();
			Points = 0;
			// Resets to zero and tweens up to the points carried past the new level's threshold,
			// e.g. 130 total with a threshold of 100 animates from 0 to 30.
			DOTween.To(() => Points, x => Points = x, ExperienceManager.Points - ExperienceManager.PointsForLevel(ExperienceManager.Level), _expAimationTime).SetEase(Ease.OutExpo);
			levelLabel.transform.DOScale(0f, 0.7f).From().SetEase(Ease.OutBack);
		}

		public static void SetClickSource(Transform aClickSource)
		{ _clickSource = aClickSource; }

		void ExpGain(ExpPointGainData pointData)
		{
			if (_animation == null)
				return;

			if (pointData.gainSource == ExperienceCoins.XpToCoinsGainSrc.Replay)
				StartAnimation(pointData);
			else
				ScheduleAnimation(pointData);
		}

		void ScheduleAnimation(ExpPointGainData pointData)
		{
			_scheduled.Enqueue(pointData);
		}

		void StartAnimation(ExpPointGainData pointData)
		{
			Action anim = () =>
			{
				_animation.Show(pointData.currentPoints - pointData.prevPoints, _clickSource);
				_clickSource = null;
				// Skipped while a level-up is pending, which leaves the bar to the level-up tween;
				// the delay lets the currency animation finish first.
				if (!ExperienceManager.CanLevelUp)
					DOTween.To(() => Points, x => Points = x, pointData.currentPoints - ExperienceManager.PointsForLevel(ExperienceManager.Level), _expAimationTime).SetDelay(_animation.CurencyAnimTime).SetEase(Ease.OutExpo);
			};

			if (pointData.forPerfectChallenge)
			{
				Common.Timer.InvokeDelayed(perfectAnimationDelay, anim);
			}
			else
			{
				anim();
			}
		}

		void IFrameView.Refresh()
		{
			while (_scheduled.Count > 0)
				StartAnimation(_scheduled.Dequeue());
		}

		void Refresh()
		{
			Points = ExperienceManager.Points - ExperienceManager.PointsForLevel(ExperienceManager.Level);
			levelLabel.text = ExperienceManager.Level.ToString();
			nameLabel.text = Manager<UserManager>.Instance.UserName;
		}

		public int Points
		{
			get
			{
				return _pointCache;
			}
			private set
			{
				_pointCache = value;

				if (ExperienceManager.IsMaxLevel)
				{
					fill.fillAmount = 1;
				}
				else
				{
					int limit = ExperienceManager.PointsForNextLevel() - ExperienceManager.PointsForLevel(ExperienceManager.Level);
					// Ratio of in-level points to the span of this level, e.g. 30 of 120 gives
					// 0.25; the label shows the high score, not these points.
					fill.fillAmount = (float)_pointCache / limit;
					pointsLabel.SetText("{0}", (int)Manager<UserManager>.Instance.HighScore);
				}
			}
		}

		public int PointsLimit
		{
			get
			{
				return ExperienceManager.PointsForNextLevel() - ExperienceManager.PointsForLevel(ExperienceManager.Level);
			}
		}
	}
}
