/*
 * Shows balls as a cycling customization list, previewing each selection by equipping it and
 * showing its buff details. Refresh sorts the balls and selects the equipped one, remembering it
 * so that DoClose can re-equip it in place of an unowned preview. DoClose runs when the panel
 * closes or the component is disabled. Unowned balls get buy buttons that depend on the player's
 * level: below the unlock level only gems can buy, and the coin button only explains the
 * requirement; otherwise only coins are offered.
 */
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics.Experimental;
using Zenject;

namespace Zalvevex.GUI
{
	public class BallCycleList : CustomizationListBase<BallAsset>
	{
		protected const string LEVEL_CODE = "level";

		[SerializeField]
		protected BuyButton _gemButton;

		[SerializeField]
		protected BuyButton _coinButton;

		[SerializeField]
		protected TextMeshProUGUI _levelReqLabel;

		[SerializeField]
		protected BuffDetailWindow _buffWindow;

		[SerializeField]
		protected BuffDetailWindow _buffDetailed;

		[SerializeField]
		protected Transform _coinButtonPosition;

		[SerializeField]
		protected Transform _centerButtonPosition;

		[Inject]
		private readonly AnalyticsService _service;

		BallAsset _equipped;

		public void Open()
		{
			Refresh();
		}

		public override void Init()
		{
			base.Init();
			// Closing the panel is routed into OnDisable, so the preview is reverted there as
			// well.
			GetComponentInParent<Panel>().Closed += OnDisable;
		}

		public override bool IsOwned(BallAsset element)
		{
			return element.IsOwned;
		}


		private void Refresh()
		{
			_equipped = BallController.Instance.EquippedBall;

			// Unowned balls come first because false sorts before true, then lower unlock levels,
			// then name.
			var ballConfig = from item in BallController.Instance.ItemConfig
							 orderby item.IsOwned,
							 item.UnlocksAtLevel,
							 item.LocalizedName
							 select item;

			LoadView(ballConfig);

			SetSelected(Elements.FindIndex(e => e == _equipped), true);
		}

		private void OnDisable()
		{
			DoClose();
		}

		public void DoClose()
		{
			if (_equipped != null && !BallController.Instance.EquippedBall.IsOwned)
			{
				BallController.Instance.Equip(_equipped);
			}

			_equipped = null;
			_coinButton.Hide();
			_gemButton.Hide();
			_buffWindow.Hide();
		}

		public void ShowDetails()
		{
			_buffDetailed.Show(Selected);
		}		

		protected override string GetLabel(BallAsset element)
		{
			return element.LocalizedName;
		}

		protected override void OnSelectionChanged(BallAsset prev, BallAsset current)
		{
			// An unowned ball with a hidden price is skipped by stepping again in the scroll
			// direction.
			if (!current.IsOwned && PriceConfig.IsHidden(current.Id)) {
				if (this._isScrollingRight)
					this.Next();
				else
					this.Prev();
				return;
			}
			base.OnSelectionChanged(prev, current);

            BallController.Instance.Equip(current);
            _buffWindow.Show(current);

			if (!current.IsOwned)
			{
				// At level 3, a ball that unlocks at 5 shows the label and the gem purchase; at
				// level 5 and above, only the coin purchase is offered.
				_levelReqLabel.enabled = ExperienceManager.Level < current.UnlocksAtLevel;
				// The price is split so that each button shows a single currency.
				Price priceCoins = new Price { gems = 0, coins = current.Price.coins };
				Price priceGems = new Price { gems = current.Price.gems, coins = 0 };

				if (_levelReqLabel.enabled)
				{
					_levelReqLabel.text = string.Format("{0} {1}", LocalizationManager.GetLocalizedText(LEVEL_CODE), current.UnlocksAtLevel);

					_gemButton.Show(priceGems,
						() =>
						{
							SetOwned(current);
							MakePurchase(current.Id, CurrencyType.Gems, priceGems.gems, PurchaseStatus.Completed);
							NewUnityAnalyticsManager.Instance.ItemAcquired(current.Id, UnityEngine.Analytics.Experimental.AcquisitionType.Premium, UnityEngine.Analytics.Experimental.AcquisitionSource.Store);
							AnalyticsManager.Instance.LogEvent(SpecificEvents.ITEM_BOUGHT, "id", current.Id);
							Refresh();
						},
						() =>
						{
							MakePurchase(current.Id, CurrencyType.Gems, priceGems.gems, PurchaseStatus.NotEnoughMoney);
						});
					// The coin button's handler in this branch only opens a modal naming the
					// required level and does not buy.
					_coinButton.ShowInactive(priceCoins, () =>
						{
							var popup = ModalManager.PushWindow();
							popup.Show(new Zalvevex.Common.GUI.ModalWindowParams()
							{
								Header = LocalizationManager.GetLocalizedText("higher_level_required_header"),
								Content = string.Format(LocalizationManager.GetLocalizedText("higher_level_required_content"), current.UnlocksAtLevel),
								Position = TextAnchor.MiddleCenter,
								CloseEnable = true
							});
						});
					// Optional anchor transforms set where the coin button sits in each mode; if
					// one is unassigned, the button keeps its current position.
					if (_coinButtonPosition != null)
						_coinButton.transform.position = _coinButtonPosition.position;
				}
				else
				{
					_coinButton.Show(priceCoins, () =>
					{
						// A coin price above zero counts as a soft acquisition, and a zero price
						// stays reported as premium. Unlike the gem path, success here does not
						// call Refresh.
						var type = AcquisitionType.Premium;
						if (priceCoins.coins > 0)
						{
							type = AcquisitionType.Soft;
						}

						MakePurchase(current.Id, CurrencyType.Coins, priceCoins.coins, PurchaseStatus.Completed);
						NewUnityAnalyticsManager.Instance.ItemAcquired(current.Id, type, UnityEngine.Analytics.Experimental.AcquisitionSource.Store);
						AnalyticsManager.Instance.LogEvent(SpecificEvents.ITEM_BOUGHT, "id", current.Id);
						SetOwned(current);
					},
					() =>
					{
						MakePurchase(current.Id, CurrencyType.Coins, priceCoins.coins, PurchaseStatus.NotEnoughMoney);
					});
					_gemButton.Hide();
					if (_centerButtonPosition != null)
						_coinButton.transform.position = _centerButtonPosition.position;
				}


			}
			else
			{
				_coinButton.Hide();
				_gemButton.Hide();
			}
		}

		protected void MakePurchase(string item, CurrencyType currency, float price, PurchaseStatus status)
		{
			_service.CreatePurchase(TreasureDataConsts.ball, item, TreasureDataConsts.ball, currency.ToString(), 1, price, status);
		}

        /// <summary>
        /// Marks the ball owned, hides both buy buttons and sets the list background to
        /// activeColor.
        /// </summary>
        protected void SetOwned(BallAsset ball)
        {
            ball.SetOwned();
            _gemButton.Hide();
            _coinButton.Hide();
            background.color = activeColor;
        }
    }
}
