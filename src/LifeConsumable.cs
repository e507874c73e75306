/*
 * Extra-life powerup whose Level counts the lives left in a round. It installs a miss handler on
 * RoundManager that spends one life per miss and returns true once no lives remain. It writes its
 * level to TreasureDataService when a round starts and resets to 0 when the round ends.
 */
using System;
using UnityEngine;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex {

    public class LifeConsumable : ConsumableItem, IGameRestart
    {
        private float lastTime;
        [Inject]
        private TreasureDataService _service;

        private void Start()
        {
            RoundManager.Finished.Add(HandleRoundFinished);
            RoundManager.Started.Add(HandleRoundStarted);
            Manager<RoundManager>.Instance.SetMissedTrickHandler(MissHandler);
            // Start zeroes both the miss timer and the level.
            lastTime = 0;
            Level = 0;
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

        public static event Action<int> LifeLost = (a) => {};
        public static event Action<int> Consumed = (a) => { };

        /// <summary>
        /// Misses within 0.1 s of the last counted one are ignored. At Level 1, a miss drops the
        /// level to 0, raises LifeLost(0) and returns false; a later miss drops it to -1, raises
        /// nothing and returns true.
        /// </summary>
        protected bool MissHandler(FailReason reason)
        {
            var nowTime = Time.time;
            if (nowTime - lastTime > 0.1f)
            {
                Level--;
                if (Level >= 0)
                {
                    LifeLost(Level);
                }
                lastTime = nowTime;
            }
            return Level < 0;
        }

        private void HandleRoundStarted()
        {
            _service.lifeCount = Level;
        }

        private void HandleRoundFinished()
        {
            Level = 0;
        }

        /// <summary>
        /// After the base increment, Consumed carries the new level.
        /// </summary>
        public override void Consume()
        {
            base.Consume();
            Consumed(Level);
        }

        public override string Id { get { return "life"; } }
    }

}
