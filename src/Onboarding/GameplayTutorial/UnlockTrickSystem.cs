/*
 * Unlocks the trick of a newly added gameplay tutorial step and queues a panel that announces it.
 * The step is read from OnboardingService. A missing step or an already unlocked trick ends the
 * run before anything changes. Otherwise the trick is unlocked by its hash and a display action
 * joins the shared event chain.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;
using Zalvevex.Common;

namespace Zalvevex.Onboarding.GameplayTutorial
{
    public class UnlockTrickSystem : ReactiveSystem<MetaEntity>
    {
        Contexts _contexts;
        GameConfig _config;

        [Inject] readonly TricksService _tricksUtil;
        [Inject] readonly OnboardingService _onboardingUtil;

        public UnlockTrickSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
        {
            _contexts = contexts;
            _config = config;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.GameplayTutorialStep.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasGameplayTutorialStep;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            var chain = _contexts.meta.gameplayTutorialEventChain.queue;
            var step = _onboardingUtil.GetCurrentGameplayTutorialStep();

            if (step == null) return;
            // Skipping tricks that are already unlocked keeps the announcement from repeating when
            // a step is added again.
            if (_tricksUtil.IsTrickUnlocked(step.trickId, false)) return;

            var trick = _config.trickConfig.GetTrick(step.trickId);

            // The unlock happens at once; only the panel waits for its turn in the chain.
            _tricksUtil.UnlockTrick(trick.TrickHash);

            chain.Enqueue(completed =>
            {
                // The closure captures the trick found now, so the panel shows that config entry
                // even if the step changes before it runs.
                GUI.GameplayTutorialPanel.Instance.DisplayNewTrick(trick, completed);
            });

            _contexts.meta.ReplaceGameplayTutorialEventChain(chain);
        }
    }
}
