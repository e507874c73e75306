/*
 * Daily rewards screen showing one week of seven days. Initialize gathers the day cells, wires the
 * claim button and subscribes Refresh to the manager's events; OnGameRestart undoes those
 * subscriptions. Refresh derives week and day from RewardNum, fills each cell with its reward and
 * state, and shows the claim button or the home button depending on readiness. ClaimButtonClick
 * sets where claim effects start, claims through the manager, then opens the item popup or plays
 * the queued alerts. OnOpen diverts to the continue-streak popup when the streak was missed.
 */
using System.Linq;
using DG.Tweening;
using TMPro;
using Zalvevex.Common;
using UnityEngine;
using UnityEngine.UI;

using Zenject;

namespace Zalvevex {
  public class DailyRewardsPanel : Common.GUI.Panel, IDailyRewardsPanel, IGameRestart {
    [SerializeField]
    protected Transform _buttonContainer;
    [SerializeField]
    protected Button _claimButton;
    [SerializeField]
    protected TextMeshProUGUI _claimButtonText;
    [SerializeField]
    protected GUI.DailyRewardsPopup _dailyRewardsPopup;
    [SerializeField]
    protected GUI.DailyRewardsContinueStreakPopup _dailyRewardsContinueStreakPopup;
    [SerializeField]
    protected GameObject _homeButton;

    /// <summary>
    /// Replaced in Initialize by the cells found under _buttonContainer; Refresh indexes 0 to 6, so
    /// there must be at least seven.
    /// </summary>
    protected DailyRewardsListElement[] _claimReward = new DailyRewardsListElement[7];
    Tween _claimButtonTextTween;
    Timer.Task _tweenTimerTask;

    [Inject]
    void Inject(Contexts contexts) {
      // Registers this panel on a new ui-context entity so other code can reach it through that
      // context.
      var entity = contexts.ui.CreateEntity();
      entity.AddDailyRewardsPanel(this);
    }

    public override void Initialize(Common.GUI.PanelManager manager) {
      base.Initialize(manager);
      CreateClaimButtonTween();
      _claimReward = _buttonContainer.GetComponentsInChildren<DailyRewardsListElement>();
      _claimButton.onClick.AddListener(ClaimButtonClick);
      Refresh();

      Manager<DailyRewardsManager>.Instance.OnDailyRewardTaken += OnDailyRewardTaken;
      Manager<DailyRewardsManager>.Instance.OnDailyRewardReady += Refresh;
    }

    public void OnGameRestart() {
      if (_claimButton != null) {
        _claimButton.onClick.RemoveListener(ClaimButtonClick);
      }

      Manager<DailyRewardsManager>.Instance.OnDailyRewardTaken -= OnDailyRewardTaken;
      Manager<DailyRewardsManager>.Instance.OnDailyRewardReady -= Refresh;
    }

    void OnDailyRewardTaken() {
      _claimButtonTextTween.Rewind();
      Refresh();
    }

    void CreateClaimButtonTween() {
      _claimButtonTextTween = _claimButtonText.transform.DOScale(1.5f, 0.15f).SetEase(Ease.InOutSine).SetLoops(2, LoopType.Yoyo)
                                              .SetAutoKill(false).SetUpdate(true);
      // Same self-restarting scheme as the day cells: a 0.5 pause between pulses, with only one
      // restart pending.
      _claimButtonTextTween.OnComplete(() => {
        if (_tweenTimerTask != null) {
          _tweenTimerTask.Abort();
        }

        _tweenTimerTask = Timer.InvokeDelayed(0.5f, () => { _claimButtonTextTween.Restart(); });
      });
    }

    void ClaimButtonClick() {
      // Read before ClaimReward increments RewardNum: RewardNum 9 gives cell index 1, the second
      // day of the week.
      var buttonTransform = _claimReward[(Manager<DailyRewardsManager>.Instance.RewardNum - 1) % 7].transform;
      // Fetched before claiming for the same reason, so the popup shows what was actually granted.
      var rewards = Manager<DailyRewardsManager>.Instance.GetReward(Manager<DailyRewardsManager>.Instance.RewardNum);
      var firstReward = rewards.First();
      if (firstReward.rewardType == RewardType.XP) {
        GUI.ExperienceBar.SetClickSource(buttonTransform);
      } else if (firstReward.rewardType == RewardType.Coin || firstReward.rewardType == RewardType.Gem) {
        CurrencyLabel.SetClickSource(buttonTransform);
      }

      // Does nothing when no reward is ready, but the popup and refresh below still run.
      Manager<DailyRewardsManager>.Instance.ClaimReward();

      if (firstReward.rewardType == RewardType.Item) {
        _dailyRewardsPopup.Open();
        _dailyRewardsPopup.ShowRewards(rewards);
      } else {
        // Alerts are played only when the alert manager has something queued; XP rewards wait 1.9
        // before showing them.
        if (!ShrekinhioAlertManager.Instance.IsEmpty) {
          if (firstReward.rewardType == RewardType.XP) {
            Timer.InvokeDelayed(1.9f, ShowRewards);
          } else {
            ShowRewards();
          }
        }
      }

      Refresh();
    }

    public override void OnOpen() {
      base.OnOpen();

      if (Manager<DailyRewardsManager>.Instance.IsRewardMissed()) {
        _dailyRewardsContinueStreakPopup.Open();
        _dailyRewardsContinueStreakPopup.ShowRewardMissed();
      } else {
        Refresh();
      }
    }

    void OnApplicationPause(bool pauseStatus) {
      // On resume the calendar day may have changed, so readiness and cell states are
      // recalculated.
      if (pauseStatus == false) {
        Refresh();
      }
    }

    void ShowRewards() {
      // Checked when called, which for XP is after the delay; after another 0.3 every alert plays
      // and the panel reopens once they finish.
      if (isActiveAndEnabled) {
        Timer.InvokeDelayed(0.3f, () => {
          ShrekinhioAlertManager.Instance.ShowAll(() => {
            Open();
          });
        });
      }
    }

    public void Refresh() {
      if (Manager<DailyRewardsManager>.Instance.IsRewardReady) {
        _claimButton.gameObject.SetActive(true);
        _claimButtonTextTween.Restart();
      } else {
        _claimButton.gameObject.SetActive(false);
      }

      // RewardNum 9 gives day 1 and week 1, so the cells show rewards 8 to 14; cell 0 is Taken,
      // cell 1 Ready or Current, and cells 2 to 6 Future.
      var day = (Manager<DailyRewardsManager>.Instance.RewardNum - 1) % 7;
      var week = (Manager<DailyRewardsManager>.Instance.RewardNum - 1) / 7;

      for (var i = 0; i < 7; i++) {
        _claimReward[i].SetReward(Manager<DailyRewardsManager>.Instance.GetReward(7 * week + i + 1));

        if (i < day) {
          _claimReward[i].SetRewardState(RewardState.Taken);
        } else if (i > day) {
          _claimReward[i].SetRewardState(RewardState.Future);
        } else {
          if (Manager<DailyRewardsManager>.Instance.IsRewardReady) {
            _claimReward[i].SetRewardState(RewardState.Ready);
          } else {
            _claimReward[i].SetRewardState(RewardState.Current);
          }
        }
      }

      // The home button is hidden while a reward is waiting to be claimed.
      _homeButton.SetActive(!Manager<DailyRewardsManager>.Instance.IsRewardReady);
    }
  }
}
