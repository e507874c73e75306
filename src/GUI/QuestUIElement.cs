using Zalvevex.Common.GUI;
using Zalvevex.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	/// <summary>
	/// Shows one quest row: description, "current/goal" label and a fill bar, with a confirmation
	/// dialog before the quest is skipped.
	/// </summary>
	public class QuestUIElement : ScrolledListElement<QuestImplementation>
	{
		public TextMeshProUGUI Description;
		public TextMeshProUGUI ProgressLabel;
		public Image ProgressSlider;

		private void Awake()
		{
			// The description is re-rendered on language change so it follows the new locale.
			LocalizationManager.OnLanguageChange += SetText;
		}

		private void OnDestroy()
		{
			LocalizationManager.OnLanguageChange -= SetText;
		}

		public override void SetData(QuestImplementation questImpl, Transform parentTransform)
		{
			base.SetData(questImpl, parentTransform);

			int maxQuestItems = questImpl.GoalProgress;
			int currentQuestProgress = questImpl.CurrentProgress;

			SetSlider(maxQuestItems, currentQuestProgress);
			SetText();
		}		

		private void SetText()
		{
			// A language change can arrive before SetData has stored a quest, so an empty row is
			// left untouched.
			if (DataCache != null)
			{
				Description.text = DataCache.ToString();
			}
		}

		private void SetSlider(int maxQuestItems, int currentQuestProgress)
		{
			ProgressLabel.text = string.Format("{0}/{1}", currentQuestProgress, maxQuestItems);
			// Float division so a partial fill is not truncated to zero; for example 3 of 4 gives
			// 0.75.
			ProgressSlider.fillAmount = (float)currentQuestProgress / (float)maxQuestItems;
		}

		public void RemoveQuest()
		{
			ModalManager.PushWindow().Show(new ModalWindowParams
			{
				Header = LocalizationManager.GetLocalizedText("Remove_quest_header"),
				Content = LocalizationManager.GetLocalizedText("Remove_quest_content"),
				Position = TextAnchor.MiddleCenter,
				CloseEnable = false,
			}, new ButtonSetUp(LocalizationManager.GetLocalizedText("YES"), () =>
			{
				// Runs only when the player confirms with YES; NO just closes the dialog.
				Manager<QuestManager>.Instance.SkipQuest(DataCache);
			}),	new ButtonSetUp(LocalizationManager.GetLocalizedText("NO"), null, SpriteDictionary.GetById("ButtonFlatBlue")));
		}
	}
}
