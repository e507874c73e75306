/*
 * Requests the tutorial's opening talking-head message once both a new-trick tutorial and the
 * Endless game state are present. Either condition may arrive last, so it listens to both and then
 * checks the whole state. The request is a new meta entity that carries the message and the
 * RoundStart event.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex.Onboarding.NewTrickTutorial
{
    public class StartMessageSysstem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;
        readonly GameConfig _config;

        public StartMessageSysstem(Contexts contexts, GameConfig config) : base(contexts.meta)
        {
            _contexts = contexts;
            _config = config;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return new Collector<MetaEntity>(
                new[] { context.GetGroup(MetaMatcher.NewTrickTutorial), context.GetGroup(MetaMatcher.GameState) },
                new[] { GroupEvent.Added, GroupEvent.Added }
            );
        }

        protected override bool Filter(MetaEntity entity)
        {
            return
                entity.hasNewTrickTutorial ||
                (entity.hasGameState && entity.gameState.current == GameState.Endless);
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // Either trigger can fire alone, but both conditions must hold together before a
            // request is made.
            if (!IsValidState()) return;

            // Each qualifying trigger creates another request entity.
            var request = _contexts.meta.CreateEntity();
            request.AddTalkingHeadRequest(GetMessage(), TalkingHeadEvent.RoundStart);
        }

        bool IsValidState()
        {
            return _contexts.meta.hasNewTrickTutorial &&
                   _contexts.meta.hasGameState &&
                   _contexts.meta.gameState.current == GameState.Endless;
        }

        /// <summary>
        /// Fills the localized template with the trick's localized name; for example, a template
        /// "Try {0}" with the name "X" gives "Try X".
        /// </summary>
        string GetMessage()
        {
            var locale = LocalizationManager.GetLocalizedText("new_trick_tutorial_start_message");
            var trick = _config.trickConfig.GetTrick(_contexts.meta.newTrickTutorial.trickId);
            return string.Format(locale, trick.LocalizedName);
        }
    }
}
