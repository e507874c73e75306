/*
 * Extends frenzy time while active by registering a callback with FocusManager. The callback
 * returns the base frenzy duration scaled by the buff parameter.
 */
using Zalvevex.Common;

namespace Zalvevex
{
	public class FrenzyBuff : BuffBase
	{
		private float _bonusDuration;

		public FrenzyBuff(float duration)
		{
			_bonusDuration = duration;
		}

		public override void Activate()
		{
			FocusManager.RegisterFrenzyTimeCallback(Callback);
		}

		public override void Deactivate()
		{
			FocusManager.RemoveFrenzyTimeCallback(Callback);
		}

		float Callback()
		{
			// Example: a base of 10 and a parameter of 0.5 return 5.
			return FocusManager.BaseFrenzyDuration * _bonusDuration;
		}

		public override float Value { get { return _bonusDuration; } }
	}
}
