/*
 * A Unity UI widget for free awards that listens to the free-award service and shows how many
 * awards are ready. It registers with the injected service in Awake and unregisters in OnDestroy.
 * Count changes switch which icons, backgrounds, countdown and claim button are visible. Once a
 * second, a timer redraws the countdown to the next award from the service's last added time and
 * the config period. A click only asks the service for an award when the service says one is
 * available.
 */
using System;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using TMPro;

using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex
{
    public class RewardedVideoAward : MonoBehaviour, IFreeAwardsListener
    {
        public string _placementName = "RewardedAward";
        public GameObject _backgroundNotActive;
        public GameObject _backgroundActive;
        public GameObject _giftIcon1;
        public GameObject _giftIcon2;
        public GameObject _counterGroup;
        public TextMeshProUGUI _timeLeft;

        public GameObject _claimButton;
        protected Button _button;
        protected CanvasGroup _canvasGroup;
        protected FreeAwardsConfig _config;
        private ModalWindow _syncModal;
        private string _format_h_min;
        private string _format_min;
        private string _format_sec;

        /// <summary>
        /// Awake reads this, so it must already be injected when Awake runs.
        /// </summary>
        [Inject]
        private readonly FreeAwardsService _freeAwardsService;

        private void Awake()
        {
            _button = GetComponent<Button>();
            _canvasGroup = GetComponent<CanvasGroup>();
            _button.onClick.AddListener(Click);
            _config = GameConfig.Instance.freeAwardsConfig;
            // These are TextMeshPro SetText patterns, and the unit labels are drawn at 80% size.
            // For 1 h 5 min, the h/min pattern puts 1 and 5 into {0} and {1}, each followed by its
            // localized unit.
            _format_h_min = "{0}<size=80%>" + LocalizationManager.GetLocalizedText("H") + "<size=100%> {1}<size=80%>" + LocalizationManager.GetLocalizedText("MIN");
            _format_min = "{0}<size=80%>" + LocalizationManager.GetLocalizedText("MIN");
            _format_sec = "{0}<size=80%>"+ LocalizationManager.GetLocalizedText("SEC");
            _freeAwardsService.AddFreeAwardsListener(this);
            // The method is looked up by its name string, so renaming UpdateTimeLeft stops the
            // countdown. It first runs after 1 s and then every 1 s.
            InvokeRepeating("UpdateTimeLeft", 1, 1);
        }

        private void OnDestroy()
        {
            _freeAwardsService.RemoveFreeAwardsListener(this);
        }

        private void UpdateTimeLeft()
        {
            // The countdown is redrawn only while the count is below the configured maximum. At
            // the maximum the last text stays, although UpdateIcon hides it for counts 1 and 2.
            if (_freeAwardsService.FreeAwardsCount < _config.maxNumberOfAwards)
            {
                // Remaining time is the period minus the time since the last award was added. With
                // a period of 3600 s and 600 s elapsed, 50 min is left, so the minutes pattern is
                // used. The largest nonzero unit picks the pattern.
                TimeSpan timeLeft = TimeSpan.FromSeconds(_config.periodRequiredToAddOneAward).Subtract(UnbiasedTime.Instance.Now() - _freeAwardsService.FreeAwardsAddedTime);
                if (timeLeft.Hours > 0)
                {
                    _timeLeft.SetText(_format_h_min, timeLeft.Hours, timeLeft.Minutes);
                }
                else if (timeLeft.Minutes > 0)
                {
                    _timeLeft.SetText(_format_min, timeLeft.Minutes);
                }
                else
                {
                    _timeLeft.SetText(_format_sec, timeLeft.Seconds);
                }
            }
        }

        private void OnEnable()
        {
            // Brings the icons in line with the service's current count each time the object is
            // enabled.
            UpdateIcon(_freeAwardsService.FreeAwardsCount);
        }

        private void Click()
        {
            if (_freeAwardsService.IsFreeAwardAvailable)
            {
                _freeAwardsService.FreeAwardRequest();
            }
        }

        /// <summary>
        /// Only counts 0, 1 and 2 change which objects are shown. Any other count leaves them as
        /// they were but still sets interactable.
        /// </summary>
        private void UpdateIcon(int count)
        {
            switch (count)
            {
                case 0:
                    _giftIcon1.SetActive(false);
                    _giftIcon2.SetActive(false);
                    _timeLeft.gameObject.SetActive(true);
                    _counterGroup.SetActive(true);
                    _claimButton.SetActive(false);
                    _backgroundNotActive.SetActive(true);
                    _backgroundActive.SetActive(false);
                    break;
                case 1:
                    _giftIcon1.SetActive(true);
                    _giftIcon2.SetActive(false);
                    _timeLeft.gameObject.SetActive(false);
                    _counterGroup.SetActive(false);
                    _claimButton.SetActive(true);
                    _backgroundNotActive.SetActive(false);
                    _backgroundActive.SetActive(true);
                    break;
                case 2:
                    _giftIcon1.SetActive(true);
                    _giftIcon2.SetActive(true);
                    _timeLeft.gameObject.SetActive(false);
                    _counterGroup.SetActive(false);
                    _claimButton.SetActive(true);
                    _backgroundNotActive.SetActive(false);
                    _backgroundActive.SetActive(true);
                    break;
            }

            _canvasGroup.interactable = count > 0;
        }

        public void FreeAwardsCounterUpdated(int count)
        {
            UpdateIcon(count);
        }

        /// <summary>
        /// Does nothing, because UpdateTimeLeft reads the added time from the service every second.
        /// </summary>
        public void FreeAwardsAddedTimeUpdated(DateTime addedTime) { }
    }
}
