/*
 * Extends QuestManager so that random quests are topped up on every game state change. Start
 * registers this manager with GameStateService, so each StateChanged call runs UpdateQuests, which
 * does nothing until Initialize has run. When the quest list is not full, each update schedules a
 * "Quests" notification for the next random quest time. On the first run (LastRandomQuestTime of
 * zero) it fills every slot; otherwise it adds one quest for each full questsTimeSpan in minutes
 * that has passed since the last random quest.
 */
using System;
using UnityEngine;
using LitJson;
using Zenject;

namespace Zalvevex.Common
{
    class BrarerioQuestManager : QuestManager, IGameStateListener
    {
        [Inject]
        NotificationService _service;
        #region Instance property

        /// <summary>
        /// Casts the shared QuestManager singleton, so this yields null if that singleton is not a
        /// BrarerioQuestManager.
        /// </summary>
        public static new BrarerioQuestManager Instance
        {
            get { return Manager<QuestManager>.Instance as BrarerioQuestManager; }
        }
        #endregion

        bool _initialized;
        GameStateService _gameStateService;

        [Inject]
        void Inject(GameStateService gameStateService)
        {
            _gameStateService = gameStateService;
        }

        #region Manager lifetime
        protected override void Initialize()
        {
            // Keeps base initialization to a single run even if Initialize is called again.
            if (_initialized)
                return;
            base.Initialize();
            _initialized = true;
        }

        void Start()
        {
            _gameStateService.AddGameStateListener(this);
        }
        #endregion

        public void UpdateQuests()
        {
            if (!_initialized)
                return;
            if (!IsMaxQuestNumber())
            {
                _service.ScheduleNotification(NextRandomQuestTime(), "Quests", new DateTime());
            }
            if (_questsData.LastRandomQuestTime == 0)
            {
                for (int i = 0; i < maxQuestNumber; i++)
                {
                    AddRandomQuest();
                }
            }
            else
            { 
                if (TimeForNewQuest())
                {	
                    // LastRandomQuestTime is read as a tick count.
                    var lastTime = new DateTime(_questsData.LastRandomQuestTime);
                    var deltaTime = new TimeSpan(0, questsTimeSpan, 0);
                    // Example: last time 10:00, span 30 minutes, now 11:10. 10:30 and 11:00 both
                    // fall before 11:10, but 11:30 does not, so two quests are added.
                    for (var questTime = UnbiasedTime.Instance.Now(); lastTime + deltaTime < questTime; lastTime += deltaTime)
                    {
                        AddRandomQuest();
                    }
                }
            }
        }

        #region IGameStateListener implementation

        public void StateChanged(GameState prev, GameState current)
        {
            UpdateQuests();
        }

        #endregion
    }
}
