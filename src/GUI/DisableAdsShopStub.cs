/*
 * Hides this shop entry once ads removal has been bought, either at Start or later through the
 * purchase event, and shrinks the parent frame to close the gap.
 */
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex.GUI
{
	public class DisableAdsShopStub : MonoBehaviour, IGameRestart
	{
		[SerializeField] protected GameObject _parentFrame;

		private void Start()
		{
			if (Manager<RemoveAdsManager>.Instance.MicropaymentPurchased)
			{
				RemoveStub();
			}
			else
			{
				Manager<RemoveAdsManager>.Instance.RemoveAdsMicropaymentPurchased += RemoveStub;
			}
		}

		public void OnGameRestart()
		{
			Manager<RemoveAdsManager>.Instance.RemoveAdsMicropaymentPurchased -= RemoveStub;
		}

		protected void RemoveStub()
		{
			Vector2 size = _parentFrame.GetComponent<RectTransform>().sizeDelta;
			// Height drops by a fixed 340 units, so a frame 1200 high becomes 860.
			Vector2 newSize = new Vector2(size.x, size.y - 340f);
			_parentFrame.GetComponent<RectTransform>().sizeDelta = newSize;
			gameObject.SetActive(false);
		}
	}
}
