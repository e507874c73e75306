using System;
using TMPro;
using UnityEngine;

namespace Zalvevex.Common.GUI
{
	/// <summary>
	/// Counts down to a time in its label, once a second, and calls the On callback when it
	/// reaches zero.
	/// </summary>
	public class Counter : Base
	{
		[SerializeField]
		protected TextMeshProUGUI _label;

		private DateTime _endTime;
		private bool _showHours;
		private bool _running;
		private int _shownSeconds = -1;
		private Action _onZero;

		/// <summary>
		/// showHours false shows minutes and seconds only, for countdowns under an hour.
		/// </summary>
		public void Set(DateTime endTime, bool showHours = true)
		{
			_endTime = endTime;
			_showHours = showHours;
			_running = true;
			_shownSeconds = -1;
			Refresh();
		}

		public void On(Action onZero)
		{
			_onZero = onZero;
		}

		public void Off()
		{
			_running = false;
			_onZero = null;
		}

		private void Update()
		{
			if (!_running)
				return;
			if (Refresh() > 0)
				return;

			// Checked here rather than in Set, so an On that follows Set still gets the call.
			_running = false;
			var onZero = _onZero;
			_onZero = null;
			if (onZero != null)
				onZero();
		}

		/// <summary>
		/// Writes the label when the whole second changes and returns the seconds left.
		/// </summary>
		private int Refresh()
		{
			var left = _endTime - UnbiasedTime.Instance.Now();
			int seconds = left.Ticks > 0 ? (int) Math.Ceiling(left.TotalSeconds) : 0;
			if (seconds != _shownSeconds)
			{
				_shownSeconds = seconds;
				if (_label == null)
					_label = GetComponentInChildren<TextMeshProUGUI>(true);
				if (_label != null)
					_label.text = _showHours
						? string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60)
						: string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
			}
			return seconds;
		}
	}
}
