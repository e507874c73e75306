/*
 * Button that uses one unit of a consumable. With stock, it plays a clip and consumes a unit;
 * otherwise it opens the purchase popup for that consumable. Its interactable state and material
 * are refreshed after use, on a restore of the same id, on entering Endless and when a round
 * finishes.
 */
using Zenject;
using Zalvevex;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public class ConsumableConsumeButton : MonoBehaviour, IGameStateListener, IRoundStateListener
	{
		public string consumableId;
		public AudioClip clip;
		public float volume = 1f;
		public float deltaPitch = 0.2f;
		public Material inactiveMaterial;

		private Image _buttonImage;
		private Button _button;

		[Inject]
		private GameStateService _gameStateService;
		[Inject]
		private RoundStateService _roundStateService;

		/// <summary>
		/// The injected services are used here, so injection must happen before Awake.
		/// </summary>
		private void Awake()
		{
			_button = GetComponent<Button>();
			_button.onClick.AddListener(Click);
			_buttonImage = GetComponent<Image>();

			ConsumableManager.Restored.Add(OnConsumableRestored);
			_gameStateService.AddGameStateListener(this);
			_roundStateService.AddRoundStateListener(this);
		}

		private void OnDestroy()
		{
			ConsumableManager.Restored.Remove(OnConsumableRestored);
		}

		public void StateChanged(GameState prev, GameState current)
		{
			if (current == GameState.Endless)
			{
				Refresh();
			}
		}

		public void RoundStateChanged(RoundState newState)
		{
			if (newState == RoundState.Finished)
			{
				Refresh();
			}
		}

		public void Click()
		{
			bool canUse = ConsumableManager.ItemCount(consumableId) > 0;
			ConsumableItem item = ConsumableManager.GetItemById(consumableId);

			if (canUse)
			{
				// Pitch rises with item level: level 2 with a deltaPitch of 0.2 gives a pitch of
				// 1.4.
				UISound.Player.PlayClip(clip, volume, 1f + item.Level * deltaPitch, true);
				ConsumableManager.ConsumeItem(consumableId);
				Refresh();
			}
			else
			{
				PurchaseBoosterPopupManager.Show(consumableId);
			}
		}

		private void OnConsumableRestored (string aConsumableId)
		{
			if (aConsumableId == consumableId)
			{
				Refresh();
			}
		}

		private void Refresh ()
		{
			ConsumableItem item = ConsumableManager.GetItemById(consumableId);
			// The button stays usable only below level 3; at level 3 or more it is disabled and
			// shown with inactiveMaterial.
			_button.interactable = item.Level < 3;

			_buttonImage.material = _button.interactable ? null : inactiveMaterial;
		}
	}
}
