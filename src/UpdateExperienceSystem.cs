/*
 * Collects experience-change entities and sums their values into one grant. It flags each entity
 * for destruction and passes the total to ExperienceManager as an Endless gain, also recording the
 * total on TreasureDataService.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
    public class UpdateExperienceSystem : ReactiveSystem<MetaEntity>
    {
        [Inject] TreasureDataService _service;
        readonly Contexts _contexts;

        public UpdateExperienceSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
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
            // Example: changes of 10 and 15 in one batch produce a single call with 25.
            var totalExperienceToAdd = 0;
            foreach (var e in entities)
            {
                totalExperienceToAdd += e.experienceChange.value;
                e.flagDestroy = true;
            }

			// Changes that cancel out, such as +5 and -5, skip the grant, but their entities are
			// still flagged.
			if (totalExperienceToAdd == 0)
				return;
			
            _service.expGained = totalExperienceToAdd;
            ExperienceManager.AddExperience(totalExperienceToAdd, false, GainSource.Endless);
        }
    }
}
