/*
 * Starts the new-trick tutorial at the first Idle round after CheckNewTrickTutorialSystem raises
 * the ready flag. It looks up the trick for the current player level, and sets the tutorial only
 * when both the trick and its tutorial script exist.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex.Onboarding.NewTrickTutorial
{
    public class StartNewTrickTutorialSystem : ReactiveSystem<MetaEntity>
    {
        Contexts _contexts;
        GameConfig _config;

        public StartNewTrickTutorialSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
        {
            _contexts = contexts;
            _config = config;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.RoundState.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            // The ready flag is read from the context, not from the entity, so Idle rounds are
            // ignored until the flag is raised.
            return _contexts.meta.isNewTrickTutorialReady && entity.roundState.value == RoundState.Idle;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // Cleared before the lookups, so a level with no trick or no script uses up the flag
            // instead of retrying every round.
            _contexts.meta.isNewTrickTutorialReady = false;

            var trick = _config.trickConfig.GetTrickForLevel(_contexts.meta.playerLevel.value);
            if (trick == null) return;

            var script = _config.trickScriptConfig.GetTutorialScript(trick.TrickHash);
            if (script == null) return;

            // Setting the tutorial is what StartMessageSysstem and SetTutorialScriptSystem react
            // to.
            _contexts.meta.ReplaceNewTrickTutorial(trick.TrickHash);
        }
    }
}
