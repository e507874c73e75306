/*
 * Shows fail feedback after a finished round while the new-trick tutorial is still running, then
 * starts another round. It shares its trigger with CompleteNewTrickTutorialSystem and is added
 * before it in the feature, and their opposite IsCompleted checks decide which of the two acts.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zenject;
using Zalvevex.Common;

namespace Zalvevex.Onboarding.NewTrickTutorial
{
    public class FailFeedbackSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;

        [Inject] readonly RoundStateService _roundStateService;

        public FailFeedbackSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.RoundState.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasRoundState && entity.roundState.value == RoundState.Finished;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // necessary because this component is destroyed on tutorial completion
            if (!_contexts.meta.hasNewTrickTutorial) return;

            // if require shot, disable this feedback because it shows up together with the result
            if (Manager<SemiScriptedStrategy>.Instance.IsCompleted) return;

            // StartRound is handed to the feedback as its callback instead of being called here.
            FailFeedback.Display(RoundManager.LastFailReason, new Action(_roundStateService.StartRound));
        }
    }
}
