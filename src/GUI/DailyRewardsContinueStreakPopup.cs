/*
 * Popup shown when the daily streak was missed, offering to keep it by watching a rewarded ad or
 * paying gems; closing it cancels. The gem price grows with how far into the week the streak had
 * gone. Continuing calls SaveReward and reopens the daily rewards panel; cancelling calls
 * ResetStreak and opens the main panel.
 */
using System.Linq;

using TMPro;

using UnityEngine;
using UnityEngine.Analytics.Experimental;
using UnityEngine.UI;

using Zenject;

namespace Zalvevex.GUI {
  public class DailyRewardsContinueStreakPopup : Common.GUI.Panel {
    [SerializeField]
    protected Button _buttonAd;
    [SerializeField]
    protected Button _buttonHC;
    [SerializeField]
    protected Button _buttonClose;
    [SerializeField]
    protected TextMeshProUGUI _headerText;
    [SerializeField]
    protected Image _contentImage;
    [SerializeField]
    protected TextMeshProUGUI _contentText;
    [SerializeField]
    protected Common.GUI.Panel _mainPanel;
    [SerializeField]
    protected Common.GUI.Panel _dailyRewardsPanel;
    [SerializeField]
    protected PriceLabel _priceLabel;

    [Inject]
    readonly GameConfig _gameConfig;
    [Inject]
    readonly AdFlowController _adFlowController;
    [Inject]
    readonly InAppPopupService _inAppPopupService;
    Price _continuePrice;
    Price _finalContinuePrice;
    System.Collections.Generic.IEnumerable<Common.DailyRewardsElement> _rewards;

    protected override void Awake() {
      base.Awake();
      // Per-day price unit: no coins and a gem count taken from the config factor.
      _continuePrice = new Price {coins = 0, gems = _gameConfig.dailyRewardsConfig.gemsForContinueStreakFactor};

      _buttonAd.onClick.AddListener(ContinueDailyRewardStreakWithAd);
      _buttonHC.onClick.AddListener(ContinueDailyRewardStreakWithHC);
      _buttonClose.onClick.AddListener(CancelStreak);
    }

    public void ShowRewardMissed() {
      _headerText.text = Common.LocalizationManager.GetLocalizedText("DAILY_REWARD_MISSED_HEADER");
      _contentText.text = Common.LocalizationManager.GetLocalizedText("DAILY_REWARD_MISSED");
      // The day within the week times the per-day price: RewardNum 12 gives 4 times the unit, and
      // a week start gives zero.
      _finalContinuePrice = ((Common.Manager<Common.DailyRewardsManager>.Instance.RewardNum - 1) % 7) * _continuePrice;
      _priceLabel.SetPrice(_finalContinuePrice);

      // Shows the sprite for the type of the first element of the reward that would be continued.
      _contentImage.sprite = Common.SpriteDictionary.GetById(Common.Manager<Common.DailyRewardsManager>.Instance
                                                                 .DailyRewards.GetRewardSpriteIdByType(Common.Manager<Common.DailyRewardsManager>.Instance.DailyRewards.getReward(Common.Manager<Common.DailyRewardsManager>.Instance.RewardNum).First().rewardType));
    }
    
    void ContinueDailyRewardStreakWithHC() {
      // When the purchase does not succeed, an offer to buy gems is shown instead.
      var success = CurrencyManager.MakePurchase(_finalContinuePrice);
      
      if (success) {
        ContinueStreak();
      } else {
        DisplayOfferPopup();
      }
    }

    void DisplayOfferPopup() {
      // Requests the gem shortfall; the callbacks continue the streak, cancel it, or reopen the
      // daily rewards panel.
      _inAppPopupService.DisplayHC(_finalContinuePrice.gems - CurrencyManager.Gems, ContinueStreak, CancelStreak, _dailyRewardsPanel.Open);
    }

    void ContinueDailyRewardStreakWithAd() {
      // With no rewarded ad ready the streak is cancelled at once; a failed or skipped ad also
      // cancels it.
      if (_adFlowController.IsRewardedAdReady("DailyReward")) {
        _adFlowController.RequestRewardedAd("DailyReward", success => {
          if (success) {
            ContinueStreak();
          } else {
            CancelStreak();
          }
        });
      } else {
        CancelStreak();
      }
    }

    public void ClosePopup() {
      _mainPanel.Open();
    }

    void ContinueStreak() {
      Common.Manager<Common.DailyRewardsManager>.Instance.SaveReward();
      _dailyRewardsPanel.Open();
    }

    void CancelStreak() {
      Common.Manager<Common.DailyRewardsManager>.Instance.ResetStreak();
      ClosePopup();
    }
  }
}
