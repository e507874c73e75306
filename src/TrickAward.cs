/*
 * Award that unlocks a trick. Show plays the new trick animation with this award. Its text fills
 * the base string's placeholder with the trick's localized name.
 */
using Zalvevex.Common;

namespace Zalvevex
{
	[System.Serializable]
	public class TrickAward : Award
	{
		[UnityEngine.SerializeField]
		protected Trick _trick;

		public TrickAward(Trick trick, string reason)
			:base(reason, true)
		{
			_trick = trick;
		}

		public Trick Trick { get { return _trick; } }

		public override void Show(System.Action callback = null)
		{
			SplashAnimation<TrickAward>.CreateAndStart<NewTrickAnimation>(ShrekinhioAlertManager.Instance.newTrickAnimation, this, callback);
		}

		/// <summary>
		/// Doubling has no effect for trick awards.
		/// </summary>
		public override void Double()
		{
		}

		public override string ToString()
		{
			return string.Format(base.ToString(), _trick.LocalizedName);
		}
	}
}
