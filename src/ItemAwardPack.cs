/*
 * Wraps one item award in a pack. Showing it plays the pack splash with this award's text. It then
 * passes the inner ItemAward to the alert manager, which shows it with the alert panel and camera
 * on, and finally runs the caller's callback.
 */
using Zalvevex.Common;
using Zalvevex.GUI;

namespace Zalvevex
{
	[System.Serializable]
	internal class ItemAwardPack : Award
	{
		public ItemAward itemAward { get; private set; }

		private string _itemId;

		public ItemAwardPack(string reason, string itemId)
			: base(reason, true)
		{
			_itemId = itemId;
			itemAward = new ItemAward(_reason, _itemId);
		}

		public override void Show(System.Action callback = null)
		{
			SplashAnimation<string>.CreateAndStart<SplashAnimationString>(ShrekinhioAlertManager.Instance.itemPackAnimationPrefab, ToString(), () =>
			{
				OpenPack(callback);
			});
		}

		private void OpenPack(System.Action callback)
		{
			// Going through ShowAlert enables the panel and camera again for the inner award, and
			// the alerts camera's counter balances that.
			ShrekinhioAlertManager.Instance.ShowAlert(itemAward, callback);
		}

		public override void Double()
		{
		}
	}
}
