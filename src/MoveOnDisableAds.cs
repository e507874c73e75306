/*
 * Slides this UI element to a set anchored Y position once ads have been removed. If the
 * remove-ads purchase already exists at Start, it moves at once; otherwise it waits for the
 * purchase event. The subscription is dropped on game restart.
 */
using DG.Tweening;
using UnityEngine;
using Zalvevex.Common;

namespace Zalvevex
{
	public class MoveOnDisableAds : MonoBehaviour, IGameRestart
	{
		RectTransform _transform;
		/// <summary>
		/// Target anchored Y, reached over 0.5 s with an InOutBack ease, which overshoots a little
		/// before settling.
		/// </summary>
		public float endValue = 340f;

		void Start()
		{
			_transform = GetComponent<RectTransform>(); 

			if (Manager<RemoveAdsManager>.Instance.MicropaymentPurchased)
				MoveContainers();
			else
				Manager<RemoveAdsManager>.Instance.RemoveAdsMicropaymentPurchased += MoveContainers;	
		}

		public void OnGameRestart()
		{
			Manager<RemoveAdsManager>.Instance.RemoveAdsMicropaymentPurchased -= MoveContainers;
		}


		protected void MoveContainers()
		{
			_transform.DOAnchorPosY(endValue, 0.5f).SetEase(Ease.InOutBack);	
		}
	}
}
