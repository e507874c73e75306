/*
 * Focus powerup that lengthens frenzy time. It registers a callback with FocusManager that returns
 * extra duration in proportion to its level. It writes its level to the injected
 * TreasureDataService when a round starts and resets to 0 when the round finishes.
 */
using UnityEngine;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex {
    public class FocusConsumable : ConsumableItem, IGameRestart
    {
        [Inject]
        private TreasureDataService _service;

        protected float _boostRate = 0.333f;

        private void Start()
        {
            RoundManager.Started.Add(HandleRoundStarted);
            RoundManager.Finished.Add(HandleRoundFinished);
            FocusManager.RegisterFrenzyTimeCallback(FrenzyTimeCallback);
        }

        /// <summary>
        /// A restart reuses OnDestroy to drop the round and frenzy subscriptions.
        /// </summary>
        public void OnGameRestart()
        {
            OnDestroy();
        }

        private void OnDestroy()
        {
            RoundManager.Started.Remove(HandleRoundStarted);
            RoundManager.Finished.Remove(HandleRoundFinished);
            FocusManager.RemoveFrenzyTimeCallback(FrenzyTimeCallback);
        }

        private void HandleRoundFinished()
        {
            Level = 0;
        }

        public override string Id { get { return "focus"; } }

        private void HandleRoundStarted()
        {
            _service.focusCount = Level;
        }

        private float FrenzyTimeCallback()
        {
            // Each level adds about a third of the base duration: a base of 10 at level 3 gives 10
            // × 3 × 0.333 = 9.99.
            return FocusManager.BaseFrenzyDuration * Level * _boostRate;
        }
    }

}
