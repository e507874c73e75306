/*
 * Quest tab that loads active quests into its child quest list, reloads them when quests are added
 * or removed, and shows a countdown to the next random quest. UpdateQuests first asks the quest
 * manager to update, then hides the counter at the quest limit or arms it to call UpdateQuests
 * again at the end time. Opened and Closed fire on enable and disable, and Open and Close toggle
 * the game object.
 */
using Entitas;
using System;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.Network;
using UnityEngine;

namespace Zalvevex.GUI
{
	public class QuestsPanel : Tab, IGameRestart, IView, IFrameView
	{
		protected Counter _counter;
		protected QuestList _questList;
		private bool _isInitialized;

		private Contexts _contexts;

		public event Action Opened = delegate { };

		public event Action Closed = delegate { };

		[Zenject.Inject]
		void Init(Contexts contexts)
		{
			_contexts = contexts;
			// Registers this panel on a new UI entity under update panels; Refresh is the entry
			// point that reloads the quests.
			contexts.ui.CreateEntity().AddUpdatePanels(this);
		}

		protected override void Awake()
		{
			base.Awake();

			Initialize();
			UpdateQuests();

			if (_questList != null)
			{
				_questList.LoadView(Manager<QuestManager>.Instance.ActiveQuests);
				QuestManager.QuestAdded += OnQuestAddedOrRemoved;
				QuestManager.QuestRemoved += OnQuestAddedOrRemoved;
			}

		}

		private void OnEnable()
		{
			Opened();
		}

		private void OnDisable()
		{
			Closed();
		}

		public override void Open()
		{
			gameObjectCached.SetActive(true);
		}

		public override void Close()
		{
			gameObjectCached.SetActive(false);
		}

		private void Initialize()
		{
			if (_isInitialized)
				return;

			_counter = GetComponentInChildren<Counter>(true);
			_questList = GetComponentInChildren<QuestList>();
		}

		public void OnGameRestart()
		{
			QuestManager.QuestAdded -= OnQuestAddedOrRemoved;
			QuestManager.QuestRemoved -= OnQuestAddedOrRemoved;
		}

		void OnQuestAddedOrRemoved(QuestImplementation q)
		{
			UpdateQuests();
		}

		protected void UpdateQuests()
		{
			BrarerioQuestManager qm = BrarerioQuestManager.Instance;
			qm.UpdateQuests();

			if (qm.ActiveQuests == null || _questList == null)
				return;

			_questList.LoadView(qm.ActiveQuests);

			if (_counter != null)
			{
				if (qm.IsMaxQuestNumber())
				{
					_counter.Off();
					_counter.gameObjectCached.SetActive(false);
				}
				else
				{
					DateTime end = qm.NextRandomQuestTime();

					// An end time that has already passed turns the counter off without changing
					// its visibility or re-arming it.
					if (end >= UnbiasedTime.Instance.Now())
					{
						_counter.gameObjectCached.SetActive(true);
						_counter.Set(end, false);
						_counter.On(UpdateQuests);
					}
					else
					{
						_counter.Off();
					}
				}
			}
		}

		public void Refresh()
		{
			UpdateQuests();
		}
	}
}
