using UnityEngine;

namespace Zalvevex
{
	/// <summary>
	/// Turns touches into the kicker's buttons: a finger on the left half of the screen is the left
	/// button, on the right half the right one.
	/// </summary>
	public class ScreenTouchInput : MonoBehaviour
	{
		void Update()
		{
			// A modal message's blank control catches the touches while it is shown.
			var message = FindObjectOfType<TalkingHeadDisplay>();
			if (message != null && message.IsDisplayed && message.GetComponent<CanvasGroup>().blocksRaycasts)
			{
				return;
			}
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				bool isLeft = touch.position.x < Screen.width / 2f;
				if (touch.phase == TouchPhase.Began)
				{
					KickerinhoInput.SignalButtonDown(isLeft);
				}
				else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					KickerinhoInput.SignalButtonUp(isLeft);
				}
			}
		}
	}
}
