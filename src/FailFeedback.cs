/*
 * Turns a fail reason into a text key and shows it through the talking head with a 0.5 delay
 * argument, then runs the optional completion callback.
 */
using UnityEngine;
using System;

namespace Zalvevex
{
	public static class FailFeedback
	{
		public static void Display(FailReason reason, Action completed = null)
		{
			TalkingHeadManager.Show(GetFeedback(reason), completed, 0.5f, true);
		}

		private static string GetFeedback(FailReason reason)
		{
			switch(reason)
			{
				case FailReason.EarlyTap:
				return "FailFeedback_tap_later";
	
				case FailReason.LateTap:
				return "FailFeedback_tap_earlier";
	
				case FailReason.EarlyHold:
				return "FailFeedback_hold_later";
	
				case FailReason.LateHold:
				return "FailFeedback_hold_earlier";
	
				case FailReason.EarlyRelease:
				return "FailFeedback_release_later";
	
				case FailReason.LateRelease:
				return "FailFeedback_release_earlier";
	
				case FailReason.WrongInput:
				switch(RoundManager.LastFailedTrick.side)
				{
					case TrickSide.Left:
					return "FailFeedback_tap_left";
	
					case TrickSide.Right:
					return "FailFeedback_tap_right";
	
					case TrickSide.Center:
					return "FailFeedback_tap_center";
				}
				break;
			}

			return string.Empty;
		}
	}
}
