using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Zalvevex.Common
{
    /// <summary>
    /// Keeps up to maxQuestNumber active quests, picked at random from the specifications; a new
    /// one is due questsTimeSpan minutes after the last. A finished quest is replaced by its alert
    /// in the AlertManager queue. The active quests are saved with their progress.
    /// </summary>
    public class QuestManager : Manager<QuestManager>
    {
        public static event Action<QuestImplementation> QuestAdded = delegate { };
        public static event Action<QuestImplementation> QuestRemoved = delegate { };

        public List<QuestSpecification> quests = new List<QuestSpecification>();
        public int maxQuestNumber = 3;

        /// <summary>
        /// Minutes between two random quests.
        /// </summary>
        public int questsTimeSpan = 60;

        [Inject]
        protected QuestsPersistentData _questsData;

        [Inject]
        protected QuestImplementationFactory _factory;

        readonly List<QuestImplementation> _running = new List<QuestImplementation>();
        bool _loaded;

        public List<QuestImplementation> ActiveQuests
        {
            get { return _running; }
        }

        protected override void Initialize()
        {
            base.Initialize();
            PersistentStorage.Loaded.Add(LoadQuests);
            Invoke("StartSavedQuests", 0f);
        }

        protected override void OnDestroy()
        {
            PersistentStorage.Loaded.Remove(LoadQuests);
            foreach (var quest in _running)
                quest.RemoveHandlers();
            _running.Clear();
            base.OnDestroy();
        }

        public bool IsMaxQuestNumber()
        {
            StartSavedQuests();
            return _running.Count >= maxQuestNumber;
        }

        public DateTime NextRandomQuestTime()
        {
            return new DateTime(_questsData.LastRandomQuestTime) + TimeSpan.FromMinutes(questsTimeSpan);
        }

        public bool TimeForNewQuest()
        {
            return !IsMaxQuestNumber() && UnbiasedTime.Instance.Now() >= NextRandomQuestTime();
        }

        /// <summary>
        /// Starts a random quest not already running, unless the maximum is reached.
        /// </summary>
        public void AddRandomQuest()
        {
            if (_questsData == null || _factory == null || IsMaxQuestNumber() || quests == null)
                return;
            var candidates = quests.Where(s => s != null && !_running.Any(q => SameQuest(q.Specification, s))).ToList();
            if (candidates.Count == 0)
                return;
            var quest = _factory.Create(candidates[UnityEngine.Random.Range(0, candidates.Count)]);
            if (quest == null)
                return;
            _running.Add(quest);
            _questsData.ActiveQuests.Add(quest);
            _questsData.LastRandomQuestTime = UnbiasedTime.Instance.Now().Ticks;
            QuestAdded(quest);
        }

        public void SkipQuest(QuestImplementation quest)
        {
            if (Remove(quest))
                QuestRemoved(quest);
        }

        /// <summary>
        /// Called by a quest that met its goal: it stops and its alert is queued.
        /// </summary>
        internal void CompleteQuest(QuestImplementation quest)
        {
            if (!Remove(quest))
                return;
            var alert = quest.GetAlert();
            if (alert != null && Manager<AlertManager>.Instance != null)
                Manager<AlertManager>.Instance.EnqueueAlert(alert);
            QuestRemoved(quest);
        }

        bool Remove(QuestImplementation quest)
        {
            if (quest == null || !_running.Remove(quest))
                return false;
            quest.RemoveHandlers();
            if (_questsData != null)
                _questsData.ActiveQuests.Remove(quest);
            return true;
        }

        /// <summary>
        /// The saved quests start after every manager of the scene is awake (their goals hook into the
        /// round's events and read the user's values): at the first quest update or on the first frame.
        /// </summary>
        void StartSavedQuests()
        {
            if (!_loaded)
                LoadQuests();
        }

        /// <summary>
        /// Restarts the saved quests; the running ones stop first.
        /// </summary>
        void LoadQuests()
        {
            if (_questsData == null || _factory == null)
                return;
            _loaded = true;
            foreach (var quest in _running)
                quest.RemoveHandlers();
            _running.Clear();
            _questsData.Load();
            foreach (var quest in _questsData.ActiveQuests)
            {
                _factory.Start(quest, quest.Specification);
                _running.Add(quest);
            }
        }

        static bool SameQuest(QuestSpecification a, QuestSpecification b)
        {
            return a != null && b != null && a.implementation == b.implementation
                && a.descriptionCode == b.descriptionCode && a.param == b.param;
        }
    }
}
