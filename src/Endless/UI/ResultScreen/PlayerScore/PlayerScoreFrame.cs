/*
 * Result-screen frame that shows the round's points, coins and experience. When injected, it
 * registers one UI entity carrying every display role it plays, so each refresh system finds it
 * through its own group. Refresh fills in the score and shows the frame, and the doubled-coin
 * effect later counts the coin label up. Both labels reset to +0 at injection and whenever the
 * object is disabled.
 */
using DG.Tweening;
using TMPro;
using Zalvevex;
using Zalvevex.EntitasExtensions;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.Endless.UI.ResultScreen.PlayerScore
{
    public class PlayerScoreFrame : MonoBehaviour, IDoubleSoftCurrencyView,
                                    ICoinsGainedInRoundDisplay, IExperienceDisplay, IView, IFrameView
    {
        public TextMeshProUGUI _expLabel;
        public TextMeshProUGUI _coinsLabel;
        public TextMeshProUGUI _scoreLabel;
        public Transform _doubleCoinsIcon;

        [Inject]
        RoundStateService _roundStateService;

        /// <summary>
        /// Backing value for Coins, kept so that the counter tween can read the number currently
        /// shown.
        /// </summary>
        int _coinsTween;
        float PunchScaleTweenDuration = 0.2f;
        float NumbersTweenDuration = 0.5f;

        /// <summary>
        /// The setter rewrites the label on every assignment, so each tween step updates the text.
        /// </summary>
        int Coins
        {
            get { return _coinsTween; }
            set
            {
                _coinsTween = value;
                _coinsLabel.SetText("+{0}", value);
            }
        }


        [Inject]
        public void Init(Contexts contexts)
        {
            RegisterFrame(contexts);
            SetExperienceElement(0);
            SetCoinsElement(0);
        }

        void OnDisable()
        {
            SetExperienceElement(0);
            SetCoinsElement(0);
        }

        void RegisterFrame(Contexts contexts)
        {
            var element = contexts.ui.CreateEntity();
            element.AddExperienceDisplay(this);
            element.AddCoinsGainedInRoundDisplay(this);
            element.isEndlessResultFrame = true;
            element.AddView(this);
            element.AddDoubleSoftCurrencyView(this);
        }

        void IFrameView.Refresh()
        {
            SetPlayerScore();
            gameObject.SetActive(true);
            // The doubled-coins icon is hidden on every refresh; FireDoubleSoftCurrencyVisuals
            // shows it again.
            _doubleCoinsIcon.gameObject.SetActive(false);
        }

        void SetPlayerScore()
        {
            _scoreLabel.SetText("{0}", _roundStateService.PointsInLastRound());
        }

        public void SetExperienceElement(int value)
        {
            _expLabel.SetText("+{0}", value);
        }

        public void SetCoinsElement(int value)
        {
            Coins = value;
        }

        public void FireDoubleSoftCurrencyVisuals(int value)
        {
            var sequence = DOTween.Sequence();
            // The icon appears at the 1 second mark. The punch appended after it also starts there
            // and lasts 0.2 seconds.
            sequence.InsertCallback(1f, () => { ShowIcon(); });
            sequence.Append(_doubleCoinsIcon.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), PunchScaleTweenDuration, 5, 0.2f));
            // From the 1 second mark, the label counts over 0.5 seconds from its shown value up to
            // double the round's coins, so 40 coins end as +80.
            sequence.Insert(1f, DOTween.To(() => Coins, x => { Coins = x; }, value * 2, NumbersTweenDuration));
            sequence.Play();
        }

        void ShowIcon()
        {
            _doubleCoinsIcon.gameObject.SetActive(true);
        }
    }
}
