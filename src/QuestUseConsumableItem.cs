/*
 * Quest counting consumable uses reported by ConsumableManager.Consuming, and completing when the
 * count equals _itemsRequire. That value comes from a positive integer param, or is 1 by default.
 */
using Zenject;
using Zalvevex;
using Zalvevex.Common;

[System.Serializable]
public class QuestUseConsumableItem : QuestWithAwardImplementation {

    [UnityEngine.SerializeField] [ReadOnly]
    protected int _itemsRequire = 1;

    [UnityEngine.SerializeField] [ReadOnly]
    protected int _itemsCounter;

    public override void Init(QuestSpecification specification)
	{
		base.Init (specification);
		int parsedItemsRequired = _itemsRequire;
		if (specification.param != null && int.TryParse(specification.param, out parsedItemsRequired) && parsedItemsRequired>0) 
		{
			_itemsRequire = parsedItemsRequired;
		}
		ConsumableManager.Consuming += ConsumableManager_Consuming;
	}

	public override void RemoveHandlers()
	{
		ConsumableManager.Consuming -= ConsumableManager_Consuming;
	}

	void ConsumableManager_Consuming()
	{
		_itemsCounter += 1;
		// The equality test completes once; with a param of "3", that happens on the third use.
		if (_itemsCounter == _itemsRequire) {
			Completed ();
		}
	}

	public override int CurrentProgress
	{
		get{
			return _itemsCounter;
		}
	}

	public override int GoalProgress
	{
		get {
			return this._itemsRequire;
		}
	}

	public override string ToString()
	{
		return string.Format (base.ToString (), _itemsRequire);
	}
}
