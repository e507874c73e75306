/*
 * Scales newly created or replaced experience changes by the sum of all active experience buffs.
 * Each ExperienceBuff entity contributes its fraction. The collected change is multiplied by the
 * total, and the result is rounded to a whole number and added on top of the change.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.EntitasExtensions;
using UnityEngine;

namespace Zalvevex
{
    public class ExperienceBuffSystem : ReactiveSystem<MetaEntity>
    {
        Contexts _contexts;
        IGroup<MetaEntity> _buffGroup;

        public ExperienceBuffSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
            _buffGroup = _contexts.meta.GetGroup(MetaMatcher.ExperienceBuff);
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
            var buffValue = CalculateBuffValue();
            // With no buffs, or buffs that sum to exactly zero, the changes are left untouched.
            if (buffValue == 0)
            {
                return;
            }

            foreach (var entity in entities)
            {
                var value = entity.experienceChange.value;
                // With two buffs of 0.1 and 0.15, a change of 100 becomes 100 + 25 = 125.
                value += Mathf.RoundToInt(value * buffValue);
                // The replace re-collects the entity for this system, but the entity is destroyed
                // in the same frame, so the buff is applied once.
                entity.ReplaceExperienceChange(value);
            }
        }

        float CalculateBuffValue()
        {
            float result = 0;
            var buffEntities = _buffGroup.GetEntities();
            foreach (var entity in buffEntities)
            {
                result += entity.experienceBuff.percentValue;
            }

            return result;
        }
    }
}
