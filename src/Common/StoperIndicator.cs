/*
 * Counts down to a target time and shows what remains as hours:minutes in a TextMeshPro label.
 * SetTime rounds up to whole minutes and waits out the leftover seconds first. After that,
 * updateTimerText lowers the count by one each minute through Timer until it reaches zero.
 */
using UnityEngine;
using System;
using Timer = Zalvevex.Common.Timer;
using TMPro;

namespace Zalvevex.Common
{
	public class StoperIndicator : MonoBehaviour
	{
		[SerializeField]
		protected TextMeshProUGUI _timerText;

		Timer.Task _timerTask;
		int _minutes = 0;

		void updateTimerText()
		{
			_minutes = Math.Max(_minutes - 1, 0);
			setTimerText(_minutes);
			if (_minutes == 0)
			{
				_timerTask = null;
				return;
			}
			_timerTask = Timer.InvokeDelayed(60, updateTimerText, true);
		}

		void setTimerText(int aMinutes)
		{
			// Example: 135 minutes gives h = 2 and 15 minutes, shown as 02:15.
			int h = aMinutes / 60;
			aMinutes %= 60;
			string output = string.Empty;

			if (h < 10)
				output += "0";
			output += Convert.ToString(h) + ":";

			if (aMinutes < 10)
				output += "0";

			output += Convert.ToString(aMinutes);

			_timerText.text = output;
		}

		public void SetTime(DateTime aTargetTime)
		{
			SetTime((int)(aTargetTime -
				UnbiasedTime.Instance.Now()).TotalSeconds);
		}

		public void SetTime(int aCountdownInSeconds)
		{
			// Example: 125 seconds shows 3 minutes. After the 5 leftover seconds the label drops
			// to 2, so the display always rounds up.
			_minutes = (int)(aCountdownInSeconds / 60) + 1;
			setTimerText(_minutes);
			aCountdownInSeconds %= 60;
			if (_timerTask != null)
				_timerTask.Abort();
			_timerTask = Timer.InvokeDelayed(aCountdownInSeconds,
				updateTimerText, true);
		}

		public void SetActive(bool aNewActive)
		{
			gameObject.SetActive(aNewActive);
		}

		/// <summary>
		/// Disabling aborts the task but keeps _minutes. Counting resumes only after another
		/// SetTime call.
		/// </summary>
		void OnDisable()
		{
			if (_timerTask != null)
				_timerTask.Abort();
		}
	}
}
