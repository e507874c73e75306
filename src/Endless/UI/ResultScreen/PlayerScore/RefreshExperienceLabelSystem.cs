/*
 * Shows the experience gained on every experience display whenever ExperienceChange components are
 * added or replaced.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex.Endless.UI.ResultScreen.PlayerScore
{
    public class RefreshExperienceLabelSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;
        IGroup<UiEntity> _experienceDisplaysGroup;

        public RefreshExperienceLabelSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
            _experienceDisplaysGroup = _contexts.ui.GetGroup(UiMatcher.ExperienceDisplay);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.ExperienceChange);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasExperienceChange;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // This sums all changes collected since the last run; for example, changes of 30 and
            // 12 show +42. Each call overwrites the label instead of adding to what it already
            // shows.
            var totalExpChange = CountTotalExpChange(entities);
            var displayEntities = _experienceDisplaysGroup.GetEntities();
            foreach (var entity in displayEntities)
            {
                entity.experienceDisplay.frame.SetExperienceElement(totalExpChange);
            }
        }

        protected int CountTotalExpChange(List<MetaEntity> entities)
        {
            var total = 0;
            foreach (var entity in entities)
            {
                total += entity.experienceChange.value;
            }

            return total;
        }
    }
}
