/*
 * Tracks a daily reward streak using two persisted values, the last claim time and a 1-based
 * reward number, and reads the current time from UnbiasedTime. Readiness is a calendar-day
 * comparison against the last claim. ClaimReward grants every element of the current reward set
 * through AddReward, advances the number, stores the claim time, schedules a notification and
 * raises OnDailyRewardTaken. ResetStreak, ForceReward and ResetRewards move the stored time back
 * so a claim is possible again, then raise or check readiness for listeners such as the panel and
 * button pulse.
 */
using System;

using UnityEngine;

namespace Zalvevex.Common {
  class DailyRewardsManager : Manager<DailyRewardsManager> {
    const string LAST_TIME = "tbs.dailyrewards.lastTime";
    const string LAST_NUM = "tbs.dailyrewards.lastNum";
   
    protected DailyRewardsStorage _dailyRewards;

    [Zenject.Inject]
    NotificationService _service;

    /// <summary>
    /// Ready once the current day-of-year is later than the last claim's, or the year is later; on
    /// the first day of a new year the day-of-year test fails, but the year test still passes. A
    /// later hour on the same day passes neither test.
    /// </summary>
    public bool IsRewardReady => UnbiasedTime.Instance.Now().DayOfYear > LastRewardTime.DayOfYear
                                 || UnbiasedTime.Instance.Now().Year > LastRewardTime.Year;

    public int RewardNum {
      // Defaults to 1 when nothing is stored, so a new player starts on day 1 of week 1.
      get => PersistentStorage.GetInt(LAST_NUM, 1);
      set => PersistentStorage.SetInt(LAST_NUM, value);
    }

    public DateTime LastRewardTime {
      get {
        var lastRewardTime = PersistentStorage.GetDate(LAST_TIME);
        // No stored date reads back as MinValue; seeding it with one day before now and saving it
        // makes a fresh install immediately ready.
        if (lastRewardTime.Equals(DateTime.MinValue)) {
          lastRewardTime = UnbiasedTime.Instance.Now().AddDays(-1);
          PersistentStorage.SetDate(LAST_TIME, lastRewardTime);
        }

        return lastRewardTime;
      }
      set => PersistentStorage.SetDate(LAST_TIME, value);
    }

    /// <summary>
    /// One full day after the claim moment, not the next midnight, so it can differ from when
    /// IsRewardReady turns true at the calendar-day change.
    /// </summary>
    public DateTime NextRewardTime => LastRewardTime.AddDays(1);

    public DailyRewardsStorage DailyRewards {
      get {
        if (_dailyRewards == null) {
          // Loaded from a Resources asset on first access and cached in _dailyRewards.
          _dailyRewards = Resources.Load<DailyRewardsStorage>("DailyRewardsStorage");
        }

        return _dailyRewards;
      }
    }
    protected override void Initialize() {
      base.Initialize();
      // The first readiness check is delayed by 3 through Timer, so listeners subscribed during
      // startup can still receive OnDailyRewardReady.
      Timer.InvokeDelayed(3, CheckForRewards);
    }

    public bool IsRewardMissed() {
      // Compares dates only: with the last claim on day 10, now on day 13 gives 13 > 12, so
      // missed; now on day 12 is not.
      var itWasMoreThan2DaysAgo = UnbiasedTime.Instance.Now().Date > LastRewardTime.AddDays(2).Date;
      // Numbers 1, 8, 15 and so on are week starts, where there is no streak to lose, so they are
      // never reported as missed.
      return RewardNum % 7 != 1 && itWasMoreThan2DaysAgo;
    }

    public void ResetStreak() {
      // Rounds down to the first reward of the current week with integer division: 12 gives (11 /
      // 7) * 7 + 1 = 8.
      RewardNum = ((RewardNum - 1) / 7) * 7 + 1;
      // Setting the time a day back makes IsRewardReady true, so the week start can be claimed at
      // once.
      LastRewardTime = UnbiasedTime.Instance.Now().AddDays(-1);
      OnDailyRewardReady();
    }

    public void SaveReward() {
      // Keeps RewardNum unchanged and only makes the current reward claimable again.
      ForceReward();
    }

    public void CheckForRewards() {
      if (IsRewardReady) {
        OnDailyRewardReady();
      }
    }

    public void ClaimReward() {
      if (IsRewardReady) {
        // Captured before the rewards are granted, and stored as the claim time below.
        var timeNow = UnbiasedTime.Instance.Now();
        // Looked up before RewardNum is incremented, so the reward granted matches the number the
        // player saw.
        var reward = DailyRewards.getReward(RewardNum);

        foreach (var dailyRewardsElement in reward) {
          AddReward(dailyRewardsElement);
        }

        RewardNum = RewardNum + 1;

        // Uses the device's local date, not UnbiasedTime, so the notification targets the next
        // local midnight.
        var scheduleTimeTomorrow = DateTime.Today.AddDays(1);
        LastRewardTime = timeNow;

        _service.ScheduleNotification(scheduleTimeTomorrow, "DailyReward");

        OnDailyRewardTaken();
      }
    }

    public System.Collections.Generic.IEnumerable<DailyRewardsElement> GetReward(int aDay) {
      return DailyRewards.getReward(aDay);
    }

    protected void AddReward(DailyRewardsElement aReward) {
      switch (aReward.rewardType) {
      case RewardType.Gem:
        // A value that does not parse as an integer grants nothing; the gem total after adding is
        // what analytics receives.
        if (!int.TryParse(aReward.value, out var gemAmount)) {
          break;
        }

        CurrencyManager.AddGems(gemAmount);
        Manager<NewUnityAnalyticsManager>.Instance.AcquiredCurrency("Gems", UnityEngine.Analytics.Experimental.AcquisitionType.Premium,
                                                                    UnityEngine.Analytics.Experimental.AcquisitionSource.Gift, gemAmount, CurrencyManager.Gems);
        break;

      case RewardType.Coin:
        if (!int.TryParse(aReward.value, out var coinAmount)) {
          break;
        }

        CurrencyManager.AddCoins(coinAmount);
        Manager<NewUnityAnalyticsManager>.Instance.AcquiredCurrency("Coins", UnityEngine.Analytics.Experimental.AcquisitionType.Soft,
                                                                    UnityEngine.Analytics.Experimental.AcquisitionSource.Gift, coinAmount, CurrencyManager.Coins);
        break;

      case RewardType.PowerUp:
        if (!int.TryParse(aReward.value, out var powerupAmount)) {
          break;
        }

        // One award per unit, and each single-amount ConsumableAward picks its own random
        // consumable.
        for (; powerupAmount > 0; powerupAmount--) {
          Manager<AlertManager>.Instance.EnqueueAlert(new ConsumableAward(1, ToString()));
        }

        break;

      case RewardType.PowerUps:
        if (!int.TryParse(aReward.value, out var powerupsAmount)) {
          break;
        }

        // Grants the same amount of each of the three named consumable types.
        Manager<AlertManager>.Instance.EnqueueAlert(new ConsumableAward(powerupsAmount, "life", ToString()));
        Manager<AlertManager>.Instance.EnqueueAlert(new ConsumableAward(powerupsAmount, "multiplier", ToString()));
        Manager<AlertManager>.Instance.EnqueueAlert(new ConsumableAward(powerupsAmount, "focus", ToString()));
        break;
      case RewardType.Item:
        // Item values are names; when no appearance item matches, the name is looked up as a ball
        // instead.
        var item = Manager<AppearanceManager>.Instance.GetItemByName(aReward.value);
        if (item != null) {
          item.SetOwned();
        } else {
          BallController.Instance.GetBallByName(aReward.value).SetOwned();
        }

        break;
      case RewardType.XP:
        if (!int.TryParse(aReward.value, out var xpAmount)) {
          break;
        }

        ExperienceManager.AddExperience(xpAmount);
        break;
      }
    }

    internal void ForceReward() {
      // A day and a second back guarantees an earlier calendar day, so CheckForRewards raises
      // OnDailyRewardReady.
      LastRewardTime = UnbiasedTime.Instance.Now().AddDays(-1).AddSeconds(-1);
      CheckForRewards();
    }

    internal void ResetRewards() {
      LastRewardTime = UnbiasedTime.Instance.Now().AddDays(-1).AddSeconds(-1);
      // Same as ForceReward, but also restarts the streak from reward 1.
      RewardNum = 1;
      CheckForRewards();
    }

    /// <summary>
    /// Starting with empty handlers lets the class invoke these events without a null check even
    /// when nobody has subscribed.
    /// </summary>
    public event Action OnDailyRewardReady = () => { };
    public event Action OnDailyRewardTaken = () => { };
  }
}
