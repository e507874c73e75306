/*
 * Drives the focus and frenzy HUD. Each frame it widens the focus masks with focus progress and
 * sets the frenzy timer images from the focus consumable's level and the frenzy progress. Frenzy
 * events from the focus manager play the tweens tagged with the frenzy in, out and up ids and
 * update the multiplier label and burst particles. Handlers are added in Start and removed in
 * OnDestroy, which game restart also calls.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using Zalvevex.Common;
using TMPro;
using UnityEngine.UI;
using Zalvevex.Network;
using Timer = Zalvevex.Common.Timer;
using Zalvevex.GUI.Orthello;
using UnityEngine.EventSystems;

namespace Zalvevex.GUI
{
	public class FocusGUI : MonoBehaviour, IGameRestart
	{
		public CanvasGroup frenzyGroup;
		public TextMeshProUGUI frenzyLevelLabel;
		public Image[] frenzyTimers;
		public RectTransform[] focusFill;
		public ParticleSystem burstParticles;
		
		protected int _frenzyTricksMade;
		protected DG.Tweening.Tween _countTween;
		protected DG.Tweening.Tween _timerTween;
		protected SoundPlayer _soundPlayer;
		protected List<DG.Tweening.Tween> _inTweens;
		protected List<DG.Tweening.Tween> _outTweens;
		protected List<DG.Tweening.Tween> _upTweens;
		protected ConsumableItem _frenzyConsumable;
		protected CanvasGroup _canvasGroup;

		/// <summary>
		/// Indexed by the focus consumable's level in SetFrenzyFill, so levels 0 to 3 select an
		/// entry and a higher level is out of range.
		/// </summary>
		protected static readonly float[] fillLevels = {0.5f, 0.68f, 0.88f, 1f};

		public float fovAnimationAmount = 2f;

		// Use this for initialization
		void Start()
		{
			RoundManager.Started.Add(HandleRoundStarted);
			FocusManager.FrenzyLevelIncreased.Add(HandleFrenzyIncreased);
			FocusManager.FrenzyLevelDropped.Add(HandleFrenzyDropped);

			_soundPlayer = GetComponent<SoundPlayer>();
			frenzyGroup.alpha = 0f;

			Camera aMainCamera = Camera.main;
			_frenzyConsumable = ConsumableManager.GetItemById("focus");
			_inTweens = DOTween.TweensById("frenzy.in");
			_outTweens = DOTween.TweensById("frenzy.out");
			_upTweens = DOTween.TweensById("frenzy.up");
			_canvasGroup = GetComponent<CanvasGroup>();

			// Jumping the up tweens to their end leaves them in their final state before any
			// frenzy starts.
			foreach (var item in _upTweens)
				item.Goto(1f);

			// set starting mask
			SetMaskWidth(0f);
		}

		void OnEnable()
		{
			if (_canvasGroup != null)
				_canvasGroup.alpha = 1;
		}

		public void OnGameRestart()
		{
			OnDestroy();
		}

		void HandleFrenzyDropped()
		{
			foreach (var item in _inTweens)
				item.Pause();
			foreach (var item in _upTweens)
				item.Pause();
			foreach (var item in _outTweens)
				item.Restart(true);
		}

		void HandleFrenzyIncreased()
		{			
			// In-tweens replay only when frenzy first reaches level 1; later increases replay only
			// the up tweens.
			if (FocusManager.FrenzyLevel == 1)
			{
				foreach (var item in _inTweens)
					item.Restart(true);
			}
			
			foreach (var item in _upTweens)
				item.Restart(true);

			frenzyLevelLabel.SetText("x{0}", FocusManager.FrenzyMultiplier);

			_timerTween.Restart(true);
			burstParticles.Play();
		}

		void OnDestroy()
		{
			FocusManager.FrenzyLevelDropped.Remove(HandleFrenzyDropped);
			FocusManager.FrenzyLevelIncreased.Remove(HandleFrenzyIncreased);
			RoundManager.Started.Remove(HandleRoundStarted);
		}		

		void HandleRoundStarted()
		{
		}

		// Update is called once per frame
		void Update()
		{
			float fillLevel = FocusManager.FocusProgress;
			SetMaskWidth(fillLevel);
			SetFrenzyFill();
		}

		void SetFrenzyFill()
		{
			float baseFill = fillLevels[_frenzyConsumable.Level];
			if(FocusManager.FrenzyLevel > 0)
				baseFill = Mathf.Lerp(0f, baseFill, FocusManager.FrenzyProgress);
			for (int i = 0; i < frenzyTimers.Length; i++)
			{
				frenzyTimers[i].fillAmount = baseFill;
			}
		}

		void SetMaskWidth(float fill)
		{
			for (int i = 0; i < focusFill.Length; i++)
			{
				// Fill 0 puts the right anchor at 0.58 and fill 1 at 1, so half focus gives 0.79.
				focusFill[i].anchorMax = new Vector2(Mathf.Lerp(0.58f, 1f, fill), 1);
			}
		}
	}
}
