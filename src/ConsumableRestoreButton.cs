/*
 * Button that, when clicked, asks ConsumableManager to restore the consumable named by
 * consumableId; the click listener is attached in Start.
 */
using Zenject;
using Zalvevex;
using UnityEngine;
using UnityEngine.UI;

public class ConsumableRestoreButton : MonoBehaviour
{
	public string consumableId;
	public Button button;
	private Zalvevex.ConsumableItem _item;
	
	private void Start()
	{
		_item = Zalvevex.ConsumableManager.GetItemById(consumableId);
		button.onClick.AddListener(() => Click());
	}
	
	private void Click()
	{
		Zalvevex.ConsumableManager.RestoreItem(consumableId);
	}
}
