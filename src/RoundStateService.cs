/*
 * Gives code outside the systems access to round state. It adds and removes round-state listeners
 * as meta entities, reads and sets the unique round state, and raises the round-start request that
 * HandleRoundStartRequestSystem handles. It also reads the score and highscore.
 */
using Entitas;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{

    public class RoundStateService
    {
        private Contexts _contexts;
        private GameConfig _config;

        public RoundStateService(Contexts contexts, GameConfig config)
        {
            _contexts = contexts;
            _config = config;
        }
        
        public void AddRoundStateListener(IRoundStateListener listener)
        {
            _contexts.meta.CreateEntity().AddRoundStateListener(listener);
        }
        
        public void RemoveRoundStateListener(IRoundStateListener listener)
        {
            // Every entity holding this listener is destroyed, so a listener added twice is
            // removed entirely.
            var group = _contexts.meta.GetGroup(MetaMatcher.RoundStateListener);
            // GetEntities returns an array snapshot, so destroying entities inside the loop does
            // not disturb the iteration.
            var entities = group.GetEntities();
            foreach (var entity in entities)
            {
                if (entity.hasRoundStateListener && entity.roundStateListener.listener == listener)
                {
                    entity.Destroy();
                }
            }
        }

        public void SetSate(RoundState newState)
        {
            _contexts.meta.ReplaceRoundState(newState);
        }

        /// <summary>
        /// Reports None until the round state component has been added.
        /// </summary>
        public RoundState CurrentState => _contexts.meta.hasRoundState ? _contexts.meta.roundState.value : RoundState.None;

        public void StartRound()
        {
            // Only raises the request; the round state changes when HandleRoundStartRequestSystem
            // next executes.
            _contexts.requests.isRoundStartRequest = true;
        }

        public int PointsInLastRound()
        {
            return RoundManager.Score.Value;
        }
        
        public bool IsHighscore()
        {
            return RoundManager.Score > Manager<UserManager>.Instance.HighScore;
        }

        public void UpdateHighscore()
        {
            Manager<UserManager>.Instance.UpdateHighscore();
        }
    }
}
