namespace Zalvevex
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SocialPlatforms;
    using UnityEngine.Analytics.Experimental;

    using Zalvevex;
    using Zalvevex.Common;
    using Zenject;
    using Entitas;

    using Generated;
    using Zalvevex.GUI;

    public class GameCenterController : Manager<GameCenterController>, IGameRestart
    {
        #region Public Constants

        /// <summary>
        /// Leaderboard IDs must match the IDs set up on the game service exactly.
        /// </summary>
        public const string BEST_SCORE_LEADERBOARD = "best_score";
        public const string TOTAL_SCORE_LEADERBOARD = "total_score";
        public const string MOST_TRICKS_LEADERBOARD = "most_tricks";
        public const string BEST_STYLE_LEADERBOARD = "best_style";
        #endregion

        #region Private Fields

        List<int> _frenzyCache;

        // Manual Injections
        GameStateService _gameStateService;

        #endregion

        #region Initialize managers

        protected override void Initialize()
        {
            // Holds frenzy multipliers reached during the round until it finishes.
            _frenzyCache = new List<int>(10);

            ExperienceManager.LeveledUp += OnLevelUp;
            FocusManager.FrenzyLevelIncreased.Add(OnFrenzyLevelChanged);
            RoundManager.Finished.Add(OnRoundFinished);
        }

        /// <summary>
        /// Must remove exactly the three handlers added in Initialize, or a restart would leave
        /// duplicate subscriptions.
        /// </summary>
        public void OnGameRestart()
        {
            ExperienceManager.LeveledUp -= OnLevelUp;
            FocusManager.FrenzyLevelIncreased.Remove(OnFrenzyLevelChanged);
            RoundManager.Finished.Remove(OnRoundFinished);
        }

        [Inject]
        protected void Inject(GameStateService gameStateService)
        {
            _gameStateService = gameStateService;
        }

        /// <summary>
        /// Levels up achievements
        /// </summary>
        private void OnLevelUp(LevelUpData data)
        {
            // One achievement per multiple of 5 from level 5: level 15 gives "Level15", level 12
            // gives none.
            if (data.newLevel >= 5 && data.newLevel % 5 == 0)
            {
                GameCenterManager.Instance.CompleteAchievement("Level" + data.newLevel);
            }
        }

        /// <summary>
        /// Adds frenzy to the frenzy level cache
        /// </summary>
        private void OnFrenzyLevelChanged()
        {
            // Only Endless rounds count, and multipliers above 64 are ignored. A repeated
            // multiplier is added again and reported again.
            if (FocusManager.IsFrenzy && _gameStateService.CurrentState == GameState.Endless && FocusManager.FrenzyMultiplier <= 64)
            {
                _frenzyCache.Add(FocusManager.FrenzyMultiplier);
            }
        }

        /// <summary>
        /// Called when the game is finished. Checking high score.
        /// </summary>
        private void OnRoundFinished()
        {
            // Delays only when something would be reported: a new Endless high score or cached
            // frenzies.
            if ((RoundManager.Score > UserManager.Instance.HighScore &&
                _gameStateService.CurrentState == GameState.Endless) ||
                _frenzyCache.Count > 0)
            {
                // Delaying it by 1 second so that the finish animation doesn't hitch
                Timer.InvokeDelayed(1f, CompleteRoundFinished, false);
            }
        }

        /// <summary>
        /// Called after the delay on game over by one second.
        /// </summary>
        private void CompleteRoundFinished()
        {
            // Checked again after the delay, so it uses the score, high score and game state as
            // they stand then.
            if ((RoundManager.Score > UserManager.Instance.HighScore &&
                _gameStateService.CurrentState == GameState.Endless))
            {
                // Report high score to the game center manager.
                GameCenterManager.Instance.ReportScore((int)RoundManager.Score, BEST_SCORE_LEADERBOARD);
            }
            
            if (_frenzyCache.Count > 0)
            {
                // Complete for every frenzy in the frenzy cache.
                for (int i = 0; i < _frenzyCache.Count; i++)
                {
                    // A multiplier of 8 completes "Frenzy8".
                    GameCenterManager.Instance.CompleteAchievement("Frenzy" + _frenzyCache[i]);
                }

                // Clear the cache
                _frenzyCache.Clear();
            }
        }

        #endregion
    }
}
