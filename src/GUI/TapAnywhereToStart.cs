/*
 * Shows a "tap anywhere" text that fades in a few seconds after the screen appears or a round
 * ends, and hides it when a round starts. Awake builds one paused, reusable fade-in sequence.
 * OnEnable and the round-finish handler reset the text to transparent and replay that sequence.
 * The round-start handler stops it and fades the text out.
 */
using UnityEngine;
using Zalvevex.Common;
using TMPro;
using DG.Tweening;

namespace Zalvevex.GUI
{
	public class TapAnywhereToStart : BaseInitializable, IGameRestart
	{

		/// <summary>
		/// Seconds before the text begins to fade in. It is read only in Awake, so later changes
		/// don't affect the built sequence.
		/// </summary>
		public float startDelay = 3f;

		private TextMeshProUGUI _text;

		private Sequence _fadeIn;

		private bool _fadingOut = false;

		protected override void Awake()
		{
			base.Awake();

			_text = GetComponent<TextMeshProUGUI>();
			_text.enabled = false;
			_text.color = new Color(1f,1f,1f,0f);

			_fadeIn = DOTween.Sequence();

			_fadeIn.Insert(startDelay, DOTween.To(()=> _text.alpha, x => _text.alpha = x, 1f,0.5f));
			_fadeIn.InsertCallback(startDelay,delegate{
				_text.enabled = true;
			});

			// Auto-kill is turned off so the same sequence can be restarted for each round; if
			// DOTween killed it after one play, Restart would have nothing to replay.
			_fadeIn.SetAutoKill(false).Pause();
		}

		public override void Init()
		{
			RoundManager.Started.Add(HandleRoundStarted);
			RoundManager.Finished.Add(HandleRoundFinish);
		}

		public void OnGameRestart()
		{
			RoundManager.Started.Remove(HandleRoundStarted);
			RoundManager.Finished.Remove(HandleRoundFinish);
		}

		private void HandleRoundFinish()
		{
			_text.enabled = false;
			_text.color = new Color(1f,1f,1f,0f);

			_fadingOut = false;

			// Restart includes the sequence delay and starts again from zero, so the text
			// reappears startDelay seconds after the round ends.
			_fadeIn.Restart(true);
		}

		private void OnEnable()
		{
			_fadingOut = false;

			_fadeIn.Pause();
			_text.enabled = false;
			_text.color = new Color(1f,1f,1f,0f);

			if (_fadingOut == false)
			{
				_fadeIn.Restart(true);
			}
		}

		private void HandleRoundStarted()
		{
			_fadingOut = true;

			_fadeIn.Pause();

			// A text that was still waiting to fade in is already hidden, so only visible text
			// gets the 0.1 s fade-out before being disabled.
			if (_text.enabled)
			{
				DOTween.To(()=> _text.alpha, x => _text.alpha = x, 0f,0.1f).OnComplete(delegate{
					_text.enabled = false;
				});
			}
		}
	}
}
