/*
 * Ends the CollectExp onboarding step when a PlayerLevel component is added to a meta entity, by
 * advancing onboarding to its next state. Only additions are collected, not replacements of an
 * existing PlayerLevel.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex.Onboarding.CollectExp
{
    public class CompleteCollectExpTutorialSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;
        [Inject]
        private OnboardingService _onboardingUtil;

        public CompleteCollectExpTutorialSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.PlayerLevel.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasPlayerLevel;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // In any other onboarding state a new level is ignored, so later level-ups cannot
            // advance onboarding again.
            if (_contexts.meta.onboardingState.value == OnboardingState.CollectExp)
            {
                _onboardingUtil.AdvanceOnboardingState();
            }
        }
    }
}
