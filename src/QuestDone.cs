/*
 * Alert for a finished quest that shows the quest description in a splash and then presents the
 * attached award. The award is stored under a random GUID, saved on every storage save and
 * reloaded on load, so it lasts until claimed. Claiming deletes the key before the award is shown.
 */
using System;

using Zalvevex.Common;

using UnityEngine;

namespace Zalvevex
{
	[System.Serializable]
	public class QuestDone : Alert
	{
		[SerializeField]
		protected string _questDescription;

		[SerializeField]
		protected string _guid;

		protected Award _award;

		/// <summary>
		/// Registers only the load and save hooks; the fields are expected to be filled by other
		/// means.
		/// </summary>
		protected QuestDone()
		{
			PersistentStorage.Loaded.Add(Load);
			PersistentStorage.Saving.Add(Save);
		}

		public QuestDone(QuestImplementation quest, Award award)
		{
			_questDescription = quest.ToString();
			_award = award;
			_guid = Guid.NewGuid().ToString();
			// Saves immediately so the award is stored even if no save event follows.
			Save();
			PersistentStorage.Loaded.Add(Load);
			PersistentStorage.Saving.Add(Save);
		}

		/// <summary>
		/// This constructor sets no GUID and registers no hooks, so nothing is stored for the
		/// award.
		/// </summary>
		public QuestDone(string questDescription = null)
		{
			_questDescription = questDescription;
		}

		private void Save()
		{
			if (_guid != null && _award != null)
			{
				PersistentStorage.SetObject(_guid, _award);
			}
		}

		private void Load()
		{
			if (_guid != null)
			{
				_award = PersistentStorage.GetObject<Award>(_guid);
			}
		}

		public override void Show(System.Action completed = null)
		{
			// With a null description nothing is shown and completed is not called.
			if (_questDescription != null)
			{
				SplashAnimation<string>.CreateAndStart<SplashAnimationString>(
					ShrekinhioAlertManager.Instance.questDoneAnimation,
					_questDescription, () =>
					{
						ClaimAward(completed);
					});
			}
		}

		private void ClaimAward(System.Action completed = null)
		{
			if (_award != null)
			{
				PersistentStorage.DeleteKey(_guid);
				_award.Show(completed);
			}
			else if (completed != null)
			{
				completed.Invoke();
			}
		}
	}
}
