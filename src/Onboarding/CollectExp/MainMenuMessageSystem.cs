/*
 * While onboarding is at CollectExp, shows the collect-exp prompt through the talking head each
 * time the game comes back to the main menu from Endless, the gameplay tutorial or None. It opens
 * the hand pointer panel alongside the prompt. Closing the prompt closes the panel through
 * OnCloseMessage. The panel is looked up through the UI group on each use, so it is touched only
 * if a view entity exists at that moment.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex.Onboarding.CollectExp
{
    public class MainMenuMessageSystem : ReactiveSystem<MetaEntity>
    {
        [Inject]
        private OnboardingService _util;
        private Contexts _contexts;

        public MainMenuMessageSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.GameState.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            // Narrows the collected GameState additions to menu entries from those three previous
            // states only.
            return entity.hasGameState &&
                   entity.gameState.current == GameState.MainMenu &&
                   (
                       entity.gameState.previous == GameState.Endless ||
                       entity.gameState.previous == GameState.GamePlayTutorial ||
                       entity.gameState.previous == GameState.None);
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // hasOnboardingState guards menu entries that happen before any onboarding state
            // exists.
            if (_contexts.meta.hasOnboardingState && _contexts.meta.onboardingState.value == OnboardingState.CollectExp)
            {
                TalkingHeadManager.Show(
                    $"collect_exp_onboarding_prompt", OnCloseMessage, 0f, true
                );
                
                var viewEntities = _contexts.ui.GetGroup(UiMatcher.CollectExpTutorialHandPointerView).GetEntities();
                if (viewEntities != null && viewEntities.Length > 0)
                {
                    // SingleEntity requires exactly one view entity; two would throw.
                    viewEntities.SingleEntity().collectExpTutorialHandPointerView.view.Open();
                }
            }
        }

        /// <summary>
        /// Runs as the talking head close callback and looks the panel up again instead of keeping
        /// the one found in Execute.
        /// </summary>
        private void OnCloseMessage()
        {
            var viewEntities = _contexts.ui.GetGroup(UiMatcher.CollectExpTutorialHandPointerView).GetEntities();
            if (viewEntities != null && viewEntities.Length > 0)
            {
                viewEntities.SingleEntity().collectExpTutorialHandPointerView.view.Close();
            }
        }
    }
}
