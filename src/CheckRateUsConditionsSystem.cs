/*
 * Reacts when the meta round state changes. For a finished round, it raises the ui flag that lets
 * the rate-us popup show, but only if every condition holds: the player has not yet rated or
 * declined, the player level is high enough, the highscore was beaten if the config requires it,
 * there are enough consecutive successful rounds, and enough time has passed since the last popup,
 * all with thresholds from the rate-us config.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex;
using Zalvevex.Common;
public class CheckRateUsConditionsSystem : ReactiveSystem<MetaEntity> {

    private readonly Contexts _contexts;
    private readonly Zalvevex.GameConfig _gameConfig;

    public CheckRateUsConditionsSystem(Contexts contexts, Zalvevex.GameConfig config) : base(contexts.meta) {
        _contexts = contexts;
        _gameConfig = config;
    }

    protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
        return context.CreateCollector(MetaMatcher.RoundState);
    }

    protected override bool Filter(MetaEntity entity) {
        return CheckRoundState(entity) && CheckPlayerStats(entity);
    }

    protected override void Execute(List<MetaEntity> entities) {
        _contexts.ui.flagCanRateUsPopupBeShown = true;
    }

    private bool CheckRoundState(MetaEntity entity) {
        return entity.hasRoundState && entity.roundState.value == Zalvevex.RoundState.Finished;
    }

    private bool CheckPlayerStats(MetaEntity entity) {
        return !CheckIfHasRated() && CheckPlayerLevel() && CheckIfPlayerHasBeatenHighscore() && CheckConsecutiveSuccesses() && CheckLastPopupShow() ;
    }

    /// <summary>
    /// The popup's rate and decline buttons both store true under this key, so either answer stops
    /// all future popups.
    /// </summary>
    private bool CheckIfHasRated() {
        return PersistentStorage.GetBool("tbs.rateUs.ratedUs", false);
    }

    private bool CheckPlayerLevel() {
        return _contexts.meta.hasPlayerLevel && _contexts.meta.playerLevel.value >= _gameConfig.rateUsConfig.minPlayerLevelForRateUs;
    }

    private bool CheckConsecutiveSuccesses() {
        return _contexts.meta.hasConsecutiveSuccessfulRoundsForRateUs && _contexts.meta.consecutiveSuccessfulRoundsForRateUs.value >= _gameConfig.rateUsConfig.minSuccessesForRateUs;
    }

    private bool CheckLastPopupShow() {
        // Example: with an 86400 second delay and the last popup shown 7200 seconds ago, 7200 <
        // 86400, so this check fails.
        return _contexts.meta.hasLastRateUsShowDateTime && (UnbiasedTime.Instance.Now() - _contexts.meta.lastRateUsShowDateTime.value).TotalSeconds >= _gameConfig.rateUsConfig.timeDelayInSecondsBetweenRateUsPopups;
    }

    private bool CheckIfPlayerHasBeatenHighscore() {
        return !_gameConfig.rateUsConfig.requireBeatingHighScoreForRateUs || Manager<UserManager>.Instance.HasBeatenHighscoreInLastRound;
    }
}
