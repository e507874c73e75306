/*
 * Puts each user into A/B group A or B once and keeps it in PersistentStorage under saveKey. The
 * first time, with no stored key, it picks at random, stores the result and logs the segment.
 * After that reads return the stored bool.
 */
namespace Zalvevex.Common {
	using UnityEngine;

	public class SegmentManager : Manager<SegmentManager> {
		const string saveKey = "tbs.abtesting.segment";
		private bool _initialized;

		protected override void Initialize () {
			PickGroup();
		}

		public bool IsGroupA {
			get {
				// Makes sure a group exists before it is read, even if Initialize has not run.
				PickGroup();
				return PersistentStorage.GetBool(saveKey);
			}
			protected set {
				PersistentStorage.SetBool(saveKey, value);
				AnalyticsManager.Instance.LogEvent("Segment", "segment", value ? "A" : "B");
			}
		}

		protected void PickGroup () {
			if (_initialized) {
				return;
			}
			if (!PersistentStorage.HasKey(saveKey)) { // new user save
				// Random.value lies in 0 to 1, so roughly half of new users get A; going through
				// the setter stores and logs the choice, and that happens only when no key exists
				// yet.
				IsGroupA = Random.value > .5f;
			}
			_initialized = true;
		}
	}
}
