/*
 * Shows one location entry in a scrolled list: its name, image, frame, and either its gem price or
 * nothing once owned. Refresh rebuilds everything from DataCache, and it runs on data assignment,
 * location load, language change and storage load. Clicking an owned location shows the wait panel
 * and loads it. Clicking one that isn't owned opens a confirm modal whose button runs the gem
 * purchase. Purchase success and failure are both reported to analytics through MakePurchase.
 */
using TMPro;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using UnityEngine;
using UnityEngine.Analytics.Experimental;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI
{
	public class LocationUIElement : ScrolledListElement<Location>, IGameRestart
	{
		[SerializeField] protected TextMeshProUGUI _label;
		[SerializeField] protected TextMeshProUGUI _priceLabel;
		[SerializeField] protected Image _locationImage;
		[SerializeField] protected Image _frame;
		[SerializeField] protected GameObject _priceGo;
		[SerializeField] protected Button _button;
		[SerializeField] protected Material _inactiveMaterial;
		[Inject] private readonly AnalyticsService _analyticsService;
		[Inject] private readonly WaitPanelService _waitPanelService;

		private void Start()
		{
			LocationManager.OnLocationLoaded += LocationLoadedHandler;
			LocalizationManager.OnLanguageChange += Refresh;
			PersistentStorage.Loaded.Add(Refresh);
		}

		public void OnGameRestart()
		{
			// Reuses the OnDestroy unsubscription so all three event handlers are released on
			// restart.
			OnDestroy();
		}

		private void OnDestroy()
		{
			LocationManager.OnLocationLoaded -= LocationLoadedHandler;
			LocalizationManager.OnLanguageChange -= Refresh;
			PersistentStorage.Loaded.Remove(Refresh);
		}

		private void LocationLoadedHandler(Location newLocation)
		{
			Refresh();
		}

		public override void SetData(Location data, Transform parentTransform)
		{
			base.SetData(data, parentTransform);
			Refresh();
		}

		private void Refresh()
		{
			// Refresh can be triggered by events before SetData has assigned a location, so it
			// does nothing until data exists.
			if (DataCache == null)
				return;
			_label.text = DataCache.LocalizedName;
			var isOwned = DataCache.IsOwned;
			_priceGo.SetActive(!isOwned);
			// The location that is already loaded cannot be clicked again.
			_button.interactable = (DataCache != LocationManager.CurrentLocation);
			_locationImage.sprite = SpriteDictionary.GetById(DataCache.id);
			// A null material restores the default UI material for owned locations. Unowned ones
			// use the inactive material.
			_locationImage.material = isOwned ? null : _inactiveMaterial;
			var price = new Price {gems = DataCache.gemPrice};
			// An unaffordable price keeps the same number but wraps it in a red colour tag through
			// TMP's formatted SetText.
			if (price.IsAffordable)
				_priceLabel.text = DataCache.gemPrice + SpriteConsts.gem;
			else
				_priceLabel.SetText("<color=\"red\">{0}</color>" + SpriteConsts.gem, DataCache.gemPrice);
			_frame.sprite = (LocationManager.CurrentLocation == DataCache)
				? SpriteDictionary.GetById("locationFrameActive")
				: SpriteDictionary.GetById("locationFrameInactive");
		}

		public override void Click()
		{
			if (DataCache.IsOwned)
			{
				_waitPanelService.Show();
				LocationManager.LoadLocation(DataCache);
			}
			else
			{
				var confirmBuyText = LocalizationManager.GetLocalizedText("Confirm_Buy");
				ModalManager.PushWindow().Show(new ModalWindowParams
				{
					Header = confirmBuyText,
					Content = string.Format(
						LocalizationManager.GetLocalizedText("unlock_location_content"),
						DataCache.LocalizedName),
					Position = TextAnchor.MiddleCenter,
					CloseEnable = true
				}, new ButtonSetUp(_priceLabel.text, () =>
				{
					InAppPanel.PurchaseOrShow(new Price {gems = DataCache.gemPrice, coins = 0}, () =>
					{
						// On a successful purchase, the location is marked owned and redrawn and
						// the modal is closed. The failure callback only records the
						// NotEnoughMoney status.
						MakePurchase(PurchaseStatus.Completed);

						Manager<NewUnityAnalyticsManager>.Instance.ItemAcquired(DataCache.id,
							AcquisitionType.Premium, AcquisitionSource.Store);
						DataCache.SetOwned(true);
						Refresh();
						ModalManager.CloseCurrentModal();
					}, () => { MakePurchase(PurchaseStatus.NotEnoughMoney); });
				}));
			}
		}

		/// <summary>
		/// Records a single gem purchase of this location, using the location's gem price and the
		/// given status.
		/// </summary>
		private void MakePurchase(PurchaseStatus status)
		{
			_analyticsService.CreatePurchase(TreasureDataConsts.location, DataCache.ItemId,
				TreasureDataConsts.location, CurrencyType.Gems.ToString(), 1, DataCache.gemPrice, status);
		}
	}
}
