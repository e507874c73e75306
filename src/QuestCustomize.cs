/*
 * Quest completed when the player leaves the Customization state wearing a different item set from
 * the one equipped when the quest object was created. The field initializer snapshots the equipped
 * items as a sorted, underscore-joined string. Every state change out of Customization compares a
 * fresh snapshot with it.
 */
using Zenject;
using System.Text;
using Zalvevex;
using Zalvevex.Common;
using System.Linq;

[System.Serializable]
public class QuestCustomize : QuestWithAwardImplementation, IGameStateListener
{
	[Inject]
	GameStateService _gameStateService;

	[UnityEngine.SerializeField] [ReadOnly]
	protected string _equipedItems = EquipedItemsString();

	protected static string EquipedItemsString()
	{
		var equipedAssets = AppearanceManager.Instance.EquippedItems;
		if (equipedAssets == null)
		{
			return null;
		}
		// Sorting by id, with null ids treated as empty, makes the snapshot independent of list
		// order.
		equipedAssets.Sort((a,b) => string.Compare( a.Id ?? string.Empty, b.Id ?? string.Empty));
		var sb = new StringBuilder ();
		for (int i = 0; i < equipedAssets.Count; i++) {
			sb.Append( equipedAssets[i].ToString()).Append("_");
		};
		return sb.ToString ();
	}

	/// <summary>
	/// Init the specified specification.
	/// </summary>
	/// <param name="specification"> specification has no using, quest is complete, when player change apperance.</param>
	public override void Init(QuestSpecification specification)
	{
		base.Init (specification);
		_gameStateService.AddGameStateListener (this);
	}

	public override void RemoveHandlers()
	{
		base.RemoveHandlers();
		_gameStateService.RemoveGameStateListener(this);

	}

	#region IGameStateListener implementation

	public void StateChanged (GameState prev, GameState current)
	{
		if (prev == GameState.Customization) {
			// A null snapshot, which means there were no equipped items at creation, completes the
			// quest on any exit from Customization.
			if (_equipedItems == null || !_equipedItems.Equals( EquipedItemsString())) {
				Completed ();
			}
		}
	}

	#endregion
}
