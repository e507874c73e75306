/*
 * An award that grants some count of one consumable item when it is shown. One constructor picks a
 * random item from ConsumableManager, the other takes an explicit item id. Show first calls Double
 * when the purchase flag is set, then adds the items one at a time, reports the grant to analytics
 * and plays the single-award animation, which passes the callback on. ToString and
 * LocalizedDescription build display text from the item, the amount and the doubled flag.
 */
using System;
using UnityEngine;
using UnityEngine.Analytics.Experimental;

namespace Zalvevex {
  [Serializable]
  class ConsumableAward : Award {
    [SerializeField]
    protected string _itemId;

    [SerializeField]
    protected int _amount;
    bool _isDoubled;

    public ConsumableAward(int amount, string reason) : base(reason) {
      // With an empty item list the amount is 0 and _itemId stays unset, so Show adds nothing.
      if (ConsumableManager.Items.Count > 0) {
        // The integer Random.Range excludes its upper bound, so the index always falls inside the
        // list.
        var item = ConsumableManager.Items[UnityEngine.Random.Range(0, ConsumableManager.Items.Count)];
        _itemId = item.Id;
        _amount = amount;
      } else {
        _amount = 0;
      }
    }

    public ConsumableAward(int amount, string type, string reason) : base(reason) {
      _itemId = type;
      _amount = amount;
    }

    public override void Show(Action callback = null) {
      // When the purchase flag is set, the amount is granted a second time before the normal one,
      // and the description gets " x2".
      if (Common.Manager<Common.RemoveAdsManager>.Instance.MicropaymentPurchased) {
        Double();
      }
      
      for (int i = 0; i < _amount; i++) {
        ConsumableManager.AddItem(_itemId);
      }

      var count = ConsumableManager.ItemCount(_itemId);
      // Reports _amount, not the doubled total; count is read after both grants.
      Common.Manager<NewUnityAnalyticsManager>.Instance.AcquiredConsumable(_itemId, AcquisitionType.Soft, AcquisitionSource.Earned, _amount, count);

      SplashAnimation<Award>.CreateAndStart<OneAwardAnimation>(ShrekinhioAlertManager.Instance.oneAwardAnimationPrefab, this, callback);
    }

    public override void Double() {
      _isDoubled = true;
      for (int i = 0; i < _amount; i++) {
        ConsumableManager.AddItem(_itemId);
      }
        
      var count = ConsumableManager.ItemCount(_itemId);
      // The doubled portion is reported with a rewarded-ad source, separately from the grant in
      // Show.
      Common.Manager<NewUnityAnalyticsManager>.Instance.AcquiredConsumable(_itemId, AcquisitionType.Soft, AcquisitionSource.RewardedAd, _amount, count);
    }

    public override string ToString() {
      var itemName = string.Empty;
      var item = ConsumableManager.GetItemById(this._itemId);

      // The name stays empty when the item is unknown or the amount is 0; an amount of 3 gives "3x
      // Name" and 1 gives just the name, which then fills the localized template keyed by _id.
      if (item != null && _amount > 0) {
        itemName = item.LocalizedName;
        if (_amount > 1) {
          itemName = string.Format("{0}x {1}", _amount, itemName);
        }
      }

      return string.Format(Common.LocalizationManager.GetLocalizedText(_id), itemName);
    }

    public override string LocalizedDescription {
      get {
        var desc = base.LocalizedDescription;
        if (_isDoubled) {
          desc += " x2";
        }

        return desc;
      }
    }

    public override string Id {
      // Combines the base id with the item id, so awards of different items have different ids.
      get { return base.Id + "." + _itemId; }
    }
  }
}
