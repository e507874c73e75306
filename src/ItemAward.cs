/*
 * Award for a single item that cannot be doubled. Its text is the localized item id, Show plays
 * the item award animation and Double does nothing.
 */
using Zalvevex.Common;

namespace Zalvevex
{
	[System.Serializable]
	public class ItemAward : Award
	{
		public ItemAward(string reason, string itemId)
			: base(reason, false)
		{
			_id = itemId;
			_reason = reason;
		}

		public override string ToString()
		{
			return LocalizationManager.GetLocalizedText(_id);
		}

		public override void Double()
		{
		}

		public override void Show(System.Action completed)
		{
			SplashAnimation<Award>.CreateAndStart<ItemAwardAnimation>(ShrekinhioAlertManager.Instance.itemAwardAnimationPrefab, this, completed);
		}

		public virtual string Id
		{
			get { return _id; }
		}
	}
}
