/*
 * One day's cell in the daily rewards grid. Awake builds a paused pulse tween on the background
 * that waits 0.5 after each run and restarts itself, giving a repeating pulse. SetRewardState
 * starts or rewinds that pulse and shows the taken marker or timer according to the state.
 * SetReward chooses the sprite and text from the first reward element's type; for items it lists
 * every item element on its own line.
 */
using System.Linq;
using DG.Tweening;

using TMPro;

using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex {
  public class DailyRewardsListElement : MonoBehaviour {
    [SerializeField]
    protected TextMeshProUGUI _rewardDescription;
    [SerializeField]
    protected Image _rewardImage;
    [SerializeField]
    protected Image _background;
    [SerializeField]
    protected GameObject _taken;
    [SerializeField]
    protected TextMeshProUGUI _timer;
    [SerializeField]
    protected Sprite _backgroundInactive;
    [SerializeField]
    protected Sprite _backgroundActive;
    /// <summary>
    /// Not auto-killed, so the same tween can be restarted and rewound for the life of the cell.
    /// </summary>
    Tween _rewardReadyTween;
    Common.Timer.Task _tweenTimerTask;

    void Awake() {
      // Scales up to 1.5 and back, as two yoyo loops of 0.15 each, and SetUpdate(true) makes it
      // ignore Time.timeScale.
      _rewardReadyTween = _background.transform.DOScale(1.5f, 0.15f)
                                     .SetEase(Ease.InOutSine)
                                     .SetLoops(2, LoopType.Yoyo)
                                     .SetAutoKill(false)
                                     .SetUpdate(true)
                                     .Pause();
      _rewardReadyTween.OnComplete(() => {
        // Aborting the previous pending restart keeps at most one delayed restart queued.
        if (_tweenTimerTask != null) {
          _tweenTimerTask.Abort();
        }

        _tweenTimerTask = Common.Timer.InvokeDelayed(0.5f, () => _rewardReadyTween.Restart());
      });
    }

    public void SetRewardState(RewardState aRewardState) {
      // Cancelling the pending restart first stops a queued Restart from undoing the Rewind below.
      if (_tweenTimerTask != null) {
        _tweenTimerTask.Abort();
      }

      if (aRewardState == RewardState.Ready) {
        _background.sprite = _backgroundActive;
        _rewardReadyTween.Restart();
      } else {
        _background.sprite = _backgroundInactive;
        _rewardReadyTween.Rewind();
      }

      _taken.SetActive(aRewardState == RewardState.Taken);
      // The timer is shown only for the current day when it has been claimed and the next claim is
      // waiting.
      _timer.enabled = aRewardState == RewardState.Current;
    }

    public void SetReward(System.Collections.Generic.IEnumerable<Common.DailyRewardsElement> aRewards) {
      // First throws on an empty sequence, so every day must have at least one reward element.
      var reward = aRewards.First();
      // For every type except Item, the sprite id also serves as the localization key for the
      // description.
      var spriteId = Common.Manager<Common.DailyRewardsManager>.Instance.DailyRewards.GetRewardSpriteIdByType(reward.rewardType);
      switch (reward.rewardType) {
      case Common.RewardType.Gem:
        _rewardImage.sprite = Common.SpriteDictionary.GetById(spriteId);
        _rewardDescription.text = Common.LocalizationManager.GetLocalizedText(spriteId);
        break;
      case Common.RewardType.Coin:
        _rewardImage.sprite = Common.SpriteDictionary.GetById(spriteId);
        _rewardDescription.text = Common.LocalizationManager.GetLocalizedText(spriteId);
        break;
      case Common.RewardType.PowerUp:
        _rewardImage.sprite = Common.SpriteDictionary.GetById(spriteId);
        _rewardDescription.text = Common.LocalizationManager.GetLocalizedText(spriteId);
        break;
      case Common.RewardType.PowerUps:
        _rewardImage.sprite = Common.SpriteDictionary.GetById(spriteId);
        _rewardDescription.text = Common.LocalizationManager.GetLocalizedText(spriteId);
        break;
      case Common.RewardType.Item:
        _rewardImage.sprite = Common.SpriteDictionary.GetById(spriteId);
        var text = string.Empty;
        foreach (var rewardElement in aRewards) {
          if (rewardElement.rewardType == Common.RewardType.Item) {
            var item = Common.Manager<AppearanceManager>.Instance.GetItemByName(rewardElement.value);
            // Uses Unity's object truth test, so a destroyed or missing item falls through to the
            // ball lookup.
            if (item) {
              text += Common.LocalizationManager.GetLocalizedText("Category_" + item.Category) + ": " + item.LocalizedName + "\n";
            } else {
              text += Common.LocalizationManager.GetLocalizedText("Category_Ball") + ": " + BallController.Instance.GetBallByName(rewardElement.value).LocalizedName + "\n";
            }
          }
        }
        // Removes the newline left after the last listed item.
        text = text.Substring(0, text.Length - 1);
        _rewardDescription.text = text;
        break;
      case Common.RewardType.XP:
        _rewardImage.sprite = Common.SpriteDictionary.GetById(spriteId);
        _rewardDescription.text = Common.LocalizationManager.GetLocalizedText(spriteId);
        break;
      }
    }
  }
}
