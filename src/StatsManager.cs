/*
 * Tracks per-trick counts of successes, fails, perfect hits and points, stores them through
 * PersistentStorage, and sends overall accuracy and perfect ratio to the user service when an
 * endless or campaign game ends. StatsData holds one entry per trick id and creates entries as
 * needed. StatsManager fills it from RoundManager trick events, credited to the trick in
 * TrickManager's current state. Init calls _data.Init just after registering with storage, so the
 * registration callback must have set _data by then.
 */
using System;
using System.Collections.Generic;
using Zalvevex.Common;
using Zalvevex.Http;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
    [Serializable]
    public class StatsData
    {
        /// <summary>
        /// tricksMade counts successes only, and fails are counted apart, so attempts equal
        /// tricksMade plus failCount.
        /// </summary>
        [Serializable]
        public class TrickEntry
        {
            public string trickId;
            public int tricksMade;
            public int failCount;
            public int perfectCount;
            public int pointsScored;
        }

        [SerializeField]
        protected List<TrickEntry> _trickStats;

        /// <summary>
        /// Ctor
        /// </summary>
        public StatsData()
        {
            _trickStats = new List<TrickEntry>();
        }

        /// <summary>
        /// Init 
        /// </summary>
        public void Init()
        {
            // Adds a zeroed entry for each defined trick that is not already present. Loaded
            // counts are kept, and so are entries for ids no longer defined.
            foreach (var def in Manager<TrickManager>.Instance.TrickDefinitions)
            {
                if (!_trickStats.Exists(entry => entry.trickId == def.Id))
                {
                    _trickStats.Add(new TrickEntry()
                    {
                        trickId = def.Id
                    });
                }
            }
        }

        /// <summary>
        /// Get TrickEntry for given trick id
        /// </summary>
        /// <param name="trickId">Trick identifier</param>
        /// <returns>TrickEntry</returns>
        public TrickEntry GetTrickStats(string trickId)
        {
            // A missing id gets a new stored entry, so this never returns null and repeated
            // lookups never add duplicates.
            TrickEntry entry = null;
            for (int i = 0; i < _trickStats.Count; i++)
            {
                if (_trickStats[i].trickId == trickId)
                {
                    entry = _trickStats[i];
                    break;
                }
            }
            if (entry == null)
            {
                entry = new TrickEntry();
                entry.trickId = trickId;
                _trickStats.Add(entry);
            }
            return entry;
        }

        /// <summary>
        /// Get total stats accross all TrickEntries
        /// </summary>
        /// <param name="totalAccuracy">Total accuracy</param>
        /// <param name="totalPerfectRatio">Total perfect ratio</param>
        public void GetTotalStats(out int totalAccuracy, out int totalPerfectRatio)
        {
            totalAccuracy = 0;
            totalPerfectRatio = 0;
            int tricksMade = 0;
            int failCount = 0;
            int perfectCount = 0;
            // Counts are summed first and the ratios are taken from the sums, so a trick with many
            // attempts weighs more than per-trick averaging would allow.
            foreach (var entry in _trickStats)
            {
                tricksMade += entry.tricksMade;
                failCount += entry.failCount;
                perfectCount += entry.perfectCount;
            }

            totalAccuracy = CalculateAccuracy(tricksMade, failCount);
            totalPerfectRatio = CalculatePerfectRatio(tricksMade, perfectCount);
        }

        /// <summary>
        /// Calculates accuracy from given tricksMade and failCount
        /// </summary>
        /// <param name="tricksMade">Total tricks successfully completed</param>
        /// <param name="failCount">Total number of fails</param>
        /// <returns>Accuracy</returns>
        public static int CalculateAccuracy(int tricksMade, int failCount)
        {
            // For example, 8 made and 2 failed give 8/10, which is 80. With no tricks made the
            // result is 0 even if fails exist, which also avoids 0/0.
            return Mathf.RoundToInt((tricksMade == 0 ? 0 : ((float)tricksMade / (float)(tricksMade + failCount))) * 100);
        }

        /// <summary>
        /// Calculates perfect ratio from given tricksMade and perfectCount
        /// </summary>
        /// <param name="tricksMade">Total tricks successfully completed</param>
        /// <param name="perfectCount">Total number of perfect hits</param>
        /// <returns>Perfect ratio</returns>
        public static int CalculatePerfectRatio(int tricksMade, int perfectCount)
        {
            // For example, 3 perfect out of 7 made gives 0.4286, which rounds to 43. With none
            // made the result is 0.
            return Mathf.RoundToInt((tricksMade == 0 ? 0 : ((float)perfectCount / (float)tricksMade)) * 100);
        }
    }
    
    /// <summary>
    /// Manages trick-accuracy stats data
    /// </summary>
	public class StatsManager : Manager<StatsManager>, IGameStateListener, IGameRestart
	{
		#region Variables

		StatsData _data;
        GameStateService _gameStateService;

        [Inject]
        void Inject(GameStateService gameStateService)
        {
            _gameStateService = gameStateService;
        }

		private const string SaveKey = "tbs.statsData";

		#endregion

		#region Lifecycle

		/// <summary>
        /// Init
        /// </summary>
		public void Init()
		{
			// The callback stores the loaded or newly created StatsData that all handlers then
			// write into.
			PersistentStorage.RegisterObject<StatsData>(SaveKey, (obj) => {
				_data = obj;
			});
			RoundManager.TrickMade.Add(HandleTrickMade);
			RoundManager.TrickMissed.Add(HandleTrickMissed);
            _gameStateService.AddGameStateListener(this);
			_data.Init();
		}

		#endregion

		#region Event Handlers

		/// <summary>
        /// Handles failed trick
        /// </summary>
		private void HandleTrickMissed(FailReason reason) {
			// The fail is credited to whichever trick TrickManager's current state holds.
			var entry = _data.GetTrickStats(TrickManager.CurrentState.Definition.Id);
			entry.failCount++;
		}

        /// <summary>
        /// Handles trick made
        /// </summary>
        /// <param name="data">Data</param>
        private void HandleTrickMade(RoundManager.TrickMadeData data) {
			// Points and success always count, and a perfect score also raises perfectCount.
			var entry = _data.GetTrickStats(TrickManager.CurrentState.Definition.Id);
			entry.pointsScored += data.points;
			entry.tricksMade++;
			if (data.score == TrickScore.Perfect) {
				entry.perfectCount++;
			}
		}
		#endregion

		#region Public

        /// <summary>
        /// Sends stats update to the server
        /// </summary>
        private void SendStatsUpdate()
        {
            int accuracy;
            int perfRatio;
            _data.GetTotalStats(out accuracy, out perfRatio);
            // The server's reply and any error are ignored.
            Manager<UserService>.Instance.SetKickStats(accuracy, perfRatio, (err, res) => {});
        }

		#endregion

        public void OnGameRestart()
        {
            // Only the trick handlers are removed, and the game-state listener stays registered.
            RoundManager.TrickMade.Remove(HandleTrickMade);
            RoundManager.TrickMissed.Remove(HandleTrickMissed);
        }

		/// <summary>
        /// Access to StatsData object
        /// </summary>
		public static StatsData Data
		{
			get
			{
				return Manager<StatsManager>.Instance._data;
			}
		}

        public void StateChanged(GameState prev, GameState current)
        {
            // Sends whenever the previous state was Endless or Campaign, whatever the new state
            // is.
            if (prev == GameState.Endless || prev == GameState.Campaign)
            {
                SendStatsUpdate();
            }
        }
    }
}
