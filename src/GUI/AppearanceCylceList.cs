/*
 * Drives a cycling customization list of appearance items for one category at a time, equipping
 * each selection as a preview on the character. Open snapshots the equipped items and the sex,
 * then Refresh rebuilds the sorted list and selects what is equipped. OnSelectionChanged previews
 * the choice, offers a purchase for unowned items and restores other categories from the snapshot.
 * Leaving a category or closing the panel re-equips the item recorded at the last Refresh if the
 * previewed one is unowned.
 */
using System;
using Zalvevex.Common;
using System.Collections.Generic;
using System.Linq;
using Zalvevex.Common.GUI;
using TMPro;
using UnityEngine;
using Zenject;
using UnityEngine.Analytics.Experimental;

namespace Zalvevex.GUI
{
	public class AppearanceCylceList : CustomizationListBase<AppearanceAsset>
	{
		[SerializeField]
		protected BuyButton _buyButton;

		[SerializeField]
		protected AppearanceAsset.AssetCategory _startCategory;

		public event Action<AppearanceAsset.AssetCategory> CategoryOpened = delegate { };

		[Inject]
		private readonly AnalyticsService _service;

		AppearanceAsset.AssetCategory _category;

		TextMeshProUGUI _label;

		AppearanceAsset _equipped;

		bool _wasMale;

		List<AppearanceAsset> _equippedItems;

		TextMeshProUGUI _savedElementLabel;

		public override void Init()
		{
			// Only the label lookup and the snapshot list are guarded; the event subscriptions
			// below run on every Init call.
			if(!IsInitialized)
			{
				_label = _buyButton.GetComponentInChildren<TextMeshProUGUI>();
				_equippedItems = new List<AppearanceAsset>();
			}
			
			LocalizationManager.OnLanguageChange += OnLanguageChanged;
			// Closing the panel routes into OnDisable, which reverts an unowned preview through
			// DoClose.
			GetComponentInParent<Panel>().Closed += OnDisable;

			base.Init();
		}

		public override bool IsOwned(AppearanceAsset element)
		{
			return element.IsOwned;
		}

		protected override string GetLabel(AppearanceAsset element)
		{
			return element.LocalizedName;
		}

		private void OnEnable()
		{
			if (!IsInitialized)
			{
				Init();
			}

			Open(_startCategory);
		}

		private void OnDisable()
		{
			if (!IsInitialized)
			{
				return;
			}
			DoClose();
		}

		private void OnDestroy()
		{
			LocalizationManager.OnLanguageChange -= OnLanguageChanged;
		}

		private void OnLanguageChanged()
		{
			// For Body, the label gets the localized "character" text and _elementLabel is nulled,
			// with its reference kept in _savedElementLabel. Any other case puts the saved
			// reference back when the field is empty, and Open repeats the same steps.
			if (_category == AppearanceAsset.AssetCategory.Body && _elementLabel != null)
			{
				_savedElementLabel = _elementLabel;
				_elementLabel.SetText(LocalizationManager.GetLocalizedText("character"));
				_elementLabel = null;
			}
			else if (_elementLabel == null)
			{
				_elementLabel = _savedElementLabel;
			}
		}

        public void Open(AppearanceAsset.AssetCategory category)
		{

			// Here _category and _equipped still describe the category being left, so an unowned
			// preview there is replaced by the item that was equipped when that category was
			// refreshed.
			if (_category != category && _equipped != null &&
				!AppearanceManager.Instance.EquippedItem(_category).IsOwned)
			{
				AppearanceManager.Instance.Equip(_equipped);
			}

			_equippedItems.Clear();

			_wasMale = AppearanceManager.Instance.IsMale;
			// Snapshot of every equipped item and the sex before any preview; OnSelectionChanged
			// either restores other categories from it or resets them when the sex has changed.
			_equippedItems.AddRange(AppearanceManager.Instance.EquippedItems);

			_category = category;

			if (_category == AppearanceAsset.AssetCategory.Body && _elementLabel != null)
			{
				_savedElementLabel = _elementLabel;
				_elementLabel.SetText(LocalizationManager.GetLocalizedText("character"));
				_elementLabel = null;
			}
			else if (_elementLabel == null)
			{
				_elementLabel = _savedElementLabel;
			}

			Refresh();

			CategoryOpened(_category);
		}

		public AppearanceAsset.AssetCategory Category
		{
			get { return _category; }
		}

		public void DoClose()
		{
			if (!AppearanceManager.HasInstance)
			{
				return;
			}

			if (_equipped != null && !AppearanceManager.Instance.EquippedItem(_category).IsOwned)
			{
				AppearanceManager.Instance.Equip(_equipped);
			}

			_buyButton.Hide();

			_equipped = null;
		}

		public void Refresh()
		{
			_equipped = AppearanceManager.Instance.EquippedItem(_category);

			// Body items skip the sex filter. Unowned items sort first because false orders before
			// true, then by gem price, sorting bucket, coin price and id.
			var category = from item in AppearanceManager.Instance.Config.Items
					   where item.Category == _category && (item.FitsSex(AppearanceManager.Instance.IsMale) || _category == AppearanceAsset.AssetCategory.Body)
					   orderby item.IsOwned,
							   item.Price.gems,
							   item.SortingBucket,
							   item.Price.coins,
							   item.Id
					   select item;

			LoadView(category);

			// FindIndex gives -1 when the equipped item is absent from the filtered list.
			SetSelected(Elements.FindIndex(e => e == _equipped), true);

			_buyButton.Hide();
		}

		protected override void OnSelectionChanged(AppearanceAsset prev, AppearanceAsset current)
		{
			// An unowned item with a hidden price is skipped by stepping once more in the current
			// scroll direction, and nothing below runs for it.
			if (!current.IsOwned && PriceConfig.IsHidden(current.Id))
			{
				if (_isScrollingRight)
					Next();
				else
					Prev();
				return;
			}
			base.OnSelectionChanged(prev, current);

			AppearanceManager.Instance.Equip(current);

			KickerController.Instance.TriggerClothAnimation();

			if (!current.IsOwned)
			{
				// Gems are the default currency; any positive coin price switches the offer to
				// coins and a soft acquisition. For example, an item priced at 0 coins and 50 gems
				// is sold for gems.
				int price = current.Price.gems;
				string currency = CurrencyType.Gems.ToString();

				var type = AcquisitionType.Premium;

				if (current.Price.coins > 0)
				{
					type = AcquisitionType.Soft;
					price = current.Price.coins;
					currency = CurrencyType.Coins.ToString();
				}

				_buyButton.Show(current.Price,
				                () =>
				                {
									// On success the item is marked owned and Refresh runs again,
									// so the list re-sorts and this item becomes the one restored
									// on close.
									current.SetOwned();
					                MakePurchase(current.Id, currency, price, PurchaseStatus.Completed);
					                NewUnityAnalyticsManager.Instance.ItemAcquired(current.Id, type, AcquisitionSource.Store);
					                AnalyticsManager.Instance.LogEvent(SpecificEvents.ITEM_BOUGHT, "id", current.Id);
					                Refresh();
				                },
								() =>
								{
					                MakePurchase(current.Id, currency, price, PurchaseStatus.NotEnoughMoney);
				                });
			}
			else
			{
				_buyButton.Hide();
			}

			bool isMale = AppearanceManager.Instance.IsMale;

			// If this selection changed the character's sex, each equipped item that no longer
			// fits is swapped for its category's default for the new sex.
			if (_wasMale != isMale)
			{
				var resetItems = from item in AppearanceManager.Instance.EquippedItems
								 where !item.FitsSex(isMale)
								 select AppearanceManager.Instance.Config.GetDefault(isMale, item.Category);

				// ToList materializes the lazy query first, because the query reads EquippedItems
				// and equipping may change that collection.
				foreach (var item in resetItems.ToList())
				{
					AppearanceManager.Instance.Equip(item);
				}
			}
			else
			{
				// Otherwise the snapshot re-equips every other category and leaves the current
				// category's new choice in place.
				foreach (var item in _equippedItems)
				{
					if (item.Category != _category)
					{
						AppearanceManager.Instance.Equip(item);
					}
				}
			}

		}

		private void MakePurchase(string item, string currency, float cost, PurchaseStatus status)
		{
			// The purchase record carries the appearance constant in two fields, a quantity of 1,
			// and the given cost and outcome.
			_service.CreatePurchase(TreasureDataConsts.appearance, item, TreasureDataConsts.appearance, currency, 1, cost, status);
		}

	}
}
