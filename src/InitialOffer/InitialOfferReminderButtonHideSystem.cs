/*
 * Reactive meta system that closes every registered reminder button once the unique
 * InitialOfferReminder flag is removed. The flag is cleared by the timeout system when the end
 * time passes, or by a successful rewarded ad in the popup system.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex.InitialOffer
{
    public class InitialOfferReminderButtonHideSystem : ReactiveSystem<MetaEntity>
    {
        private readonly Contexts _contexts;
        private readonly IGroup<UiEntity> _group;

        public InitialOfferReminderButtonHideSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
            _group = _contexts.ui.GetGroup(UiMatcher.InitialOfferReminderButton);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            // Only removal triggers this system; raising the flag again is handled by the show
            // system on the next game state change.
            return context.CreateCollector(MetaMatcher.InitialOfferReminder.Removed());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return true;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // All registered buttons are closed, and an empty group does nothing.
            var arr = _group.GetEntities();
            foreach (var uiEntity in arr)
            {
                uiEntity.initialOfferReminderButton.instance.Close();
            }
        }
    }
}
