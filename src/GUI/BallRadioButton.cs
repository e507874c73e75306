/*
 * Toggles between the two lists: selecting this button enables and opens the ball list, and any
 * other selection enables the appearance list instead.
 */
using Zalvevex.Common.GUI;

namespace Zalvevex.GUI
{
	public class BallRadioButton : RadioButton
	{
		public BallCycleList ballList;
		public AppearanceCylceList appearanceList;

		protected override void HandleSelectionChange(RadioButton obj)
		{
			base.HandleSelectionChange(obj);

			ballList.enabled = obj == this;

			appearanceList.enabled = obj != this;

			if (obj == this)
			{
				ballList.Open();
			}
		}
	}
}
