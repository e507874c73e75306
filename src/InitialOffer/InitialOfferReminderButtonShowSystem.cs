/*
 * Reactive meta system that opens every registered reminder button on game state changes, provided
 * the reminder is still active. The filter reads only the unique meta state, not the triggering
 * entity.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex.InitialOffer
{
    public class InitialOfferReminderButtonShowSystem : ReactiveSystem<MetaEntity>
    {
        private readonly Contexts _contexts;
        private readonly IGroup<UiEntity> _group;

        public InitialOfferReminderButtonShowSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
            _group = _contexts.ui.GetGroup(UiMatcher.InitialOfferReminderButton);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            // Because the trigger is the game state rather than the reminder flag, a reminder
            // raised mid-screen appears only after the next state change.
            return context.CreateCollector(MetaMatcher.GameState.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            // The check uses >=, so the button still opens when the end time equals now. The
            // timeout system, which uses the same boundary, clears the flag on that moment in its
            // next Execute.
            return _contexts.meta.isInitialOfferReminder && 
                   _contexts.meta.hasInitialOfferReminderEndTime && 
                   _contexts.meta.initialOfferReminderEndTime.value >= UnbiasedTime.Instance.Now();
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            var arr = _group.GetEntities();
            foreach (var uiEntity in arr)
            {
                uiEntity.initialOfferReminderButton.instance.Open();
            }
        }
    }
}
