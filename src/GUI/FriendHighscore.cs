/*
 * During endless play, shows the nearest friend score the player is about to reach and how many
 * points are left. Round events drive it: each trick made passes the current score to
 * SetFriendHighScore, a missed trick hides the widget at once, and a round start clears it. The
 * widget fades with one reusable tween, played forward to show and backwards to hide. Handlers are
 * removed both on game restart and on destroy.
 */
using DG.Tweening;
using Zalvevex.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public class FriendHighscore : MonoBehaviour, IGameRestart
	{
		[SerializeField] protected TextMeshProUGUI _friendHighScoreLabel;
		[SerializeField] protected Image _friendHighScoreAvatar;
		[SerializeField] protected AudioClip _displayClip;
		[SerializeField] protected AudioClip _beatClip;
		[SerializeField] protected int _minPointDelta = 10;
		[SerializeField] protected float _displayClipVol = 1f;
		[SerializeField] protected float _beatClipVol = 1f;

		private int _friendHighScore;
		private CanvasGroup _canvasGroup;
		private Transform _transform;
		private Tween _fadeTween;
		private GameStateService _gameStateService;

		[Zenject.Inject]
		private void Init(GameStateService gameStateService)
		{
			_gameStateService = gameStateService;
		}

		private void Start()
		{
			_canvasGroup = GetComponent<CanvasGroup>();
			_transform = transform;
			Reset();
			RoundManager.TrickMade.Add(OnTricksMadeChanged);
			RoundManager.TrickMissed.Add(RoundManager_TrickMissed);
			RoundManager.Started.Add(OnStageStart);
			// Auto-kill is off and the tween starts paused, so it can be restarted and reversed
			// many times.
			_fadeTween = _canvasGroup.DOFade(1, 0.15f).SetEase(Ease.Linear).SetAutoKill(false).Pause();
		}

		public void OnGameRestart()
		{
			RoundManager.TrickMade.Remove(OnTricksMadeChanged);
			RoundManager.TrickMissed.Remove(RoundManager_TrickMissed);
			RoundManager.Started.Remove(OnStageStart);
		}

		private void RoundManager_TrickMissed(FailReason obj)
		{
			if (_gameStateService.CurrentState != GameState.Endless)
				return;
			_canvasGroup.alpha = 0;
		}

		private void OnStageStart()
		{
			if (_gameStateService.CurrentState != GameState.Endless)
				return;
			Reset();
		}

		private void OnTricksMadeChanged(RoundManager.TrickMadeData data)
		{
			if (_gameStateService.CurrentState != GameState.Endless)
				return;
			SetFriendHighScore(RoundManager.Score.Value);
		}

		private void OnDestroy()
		{
			RoundManager.TrickMade.Remove(OnTricksMadeChanged);
			RoundManager.TrickMissed.Remove(RoundManager_TrickMissed);
			RoundManager.Started.Remove(OnStageStart);
		}

		private void Reset()
		{
			_canvasGroup.alpha = 0;
			// With int.MaxValue as the last target, the beat sound cannot play until a real target
			// has been shown.
			_friendHighScore = int.MaxValue;
			_friendHighScoreAvatar.sprite = null;
			_fadeTween.Goto(0);
		}

		private void SetFriendHighScore(int myScore)
		{
			int friendScore = _friendHighScore;
			// friendScore starts from the last shown target and is passed by reference, so the
			// call can replace it with the friend score to display next.
			Sprite avatar = Manager<FriendsManager>.Instance.GetAvatarForHighScore(myScore, ref friendScore);

			if (myScore >= _friendHighScore && _friendHighScore > 0 && _canvasGroup.alpha > 0)
				UISound.Player.PlayClip(_beatClip, _beatClipVol, true);

			// The widget shows only when the gap is at most _minPointDelta. With the default 10
			// and a score of 125, a friend score of 130 shows "5", while 150 hides the widget.
			if (friendScore - myScore <= _minPointDelta && friendScore > 0)
			{
				if (friendScore != _friendHighScore && _friendHighScore > 0)
					_transform.DOScale(0.8f, 0.7f).From().SetEase(Ease.OutElastic);

				_friendHighScoreAvatar.sprite = avatar;
				_friendHighScoreLabel.text = (friendScore - myScore).ToString();

				if (_canvasGroup.alpha == 0)
				{
					_fadeTween.Restart(true);
					UISound.Player.PlayClip(_displayClip, _displayClipVol, true);
				}

				_friendHighScore = friendScore;
				return;
			}
			if (_canvasGroup.alpha > 0)
			{
				_fadeTween.PlayBackwards();
				_friendHighScoreAvatar.sprite = null;
			}
		}
	}
}
