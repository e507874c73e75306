/*
 * Opens every daily rewards panel when the game state enters MainMenu, provided onboarding is Done
 * and the DailyRewardsManager has a reward ready or missed.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex
{
    public class OpenDailyRewardsPanelSystem : ReactiveSystem<MetaEntity>
    {
        private readonly IGroup<UiEntity> _viewGroup;
        private readonly Contexts _contexts;

        public OpenDailyRewardsPanelSystem(Contexts contexts) : base(contexts.meta)
        {
            _viewGroup = contexts.ui.GetGroup(UiMatcher.DailyRewardsPanel);
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            // Collects when GameState is added or replaced; Filter then keeps only MainMenu.
            return context.CreateCollector(MetaMatcher.GameState);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasGameState && entity.gameState.current == GameState.MainMenu;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (!IsValidState())
            {
                return;
            }
            
            var viewEntities = _viewGroup.GetEntities();
            
            foreach (var viewEntity in viewEntities)
            {
                // Every panel registered in the UI context is opened; if none is registered,
                // nothing happens.
                viewEntity.dailyRewardsPanel.instance.Open();
            }
        }

        private bool IsValidState()
        {
            // Onboarding is checked first, so the reward manager is consulted only after
            // onboarding is done. All values are read at execution, not at collection.
            return _contexts.meta.onboardingState.value == OnboardingState.Done &&
                   (Manager<DailyRewardsManager>.Instance.IsRewardReady ||
                    Manager<DailyRewardsManager>.Instance.IsRewardMissed());
            
        }
    }
}
