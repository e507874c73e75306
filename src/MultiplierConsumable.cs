/*
 * Score multiplier powerup. It adds a score callback to RoundManager that multiplies Perfect
 * tricks by its level plus one. It writes its level to TreasureDataService when a round starts and
 * resets to 0 when the round ends.
 */
using UnityEngine;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex {
    public class MultiplierConsumable : ConsumableItem, IGameRestart
    {
        [Inject]
        private TreasureDataService _service;

        private void Start()
        {
            Manager<RoundManager>.Instance.AddScoreMultiplyCallback(ScoreHandler);
            RoundManager.Finished.Add(HandleRoundFinished);
            RoundManager.Started.Add(HandleRoundStarted);
        }

        public void OnGameRestart()
        {
            OnDestroy();
        }

        private void OnDestroy()
        {
            RoundManager.Finished.Remove(HandleRoundFinished);
            RoundManager.Started.Remove(HandleRoundStarted);
        }

        private void HandleRoundFinished()
        {
            Level = 0;
        }

        private void HandleRoundStarted()
        {
            _service.multiCount = Level;
        }

        public override string Id { get { return "multiplier"; } }

        /// <summary>
        /// At Level 2, a Perfect trick scores ×3; every other score stays ×1.
        /// </summary>
        private int ScoreHandler(TrickScore trickScore)
        {
            if (trickScore == TrickScore.Perfect)
            {
                return Level + 1;
            }

            return 1;
        }
    }

}
