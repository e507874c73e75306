/*
 * Shows or hides every best-score label when the round reaches Finished, using a single highscore
 * check from the round state service.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.EntitasExtensions;
using Zenject;

namespace Zalvevex.Endless.UI.ResultScreen.PlayerScore
{
    public class RefreshBestScoreLabelSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;
        IGroup<UiEntity> _bestScoreDisplaysGroup;

        [Inject]
        RoundStateService _roundService;

        public RefreshBestScoreLabelSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
            _bestScoreDisplaysGroup = _contexts.ui.GetGroup(UiMatcher.BestScoreDisplay);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.RoundState);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasRoundState && entity.roundState.value == RoundState.Finished;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // The check is read once per batch. UpdateHighscoreAfterRoundSystem is added later in
            // EndlessModeSystem, so this check runs before that system's UpdateHighscore call in
            // the same frame. Changing that order would change what this check reads.
            var isHighscore = _roundService.IsHighscore();
            _bestScoreDisplaysGroup.ForEach(entity => { entity.bestScoreDisplay.label.Refresh(isHighscore); });
        }
    }
}
