/*
 * Experience pipeline in execution order: award the round's experience, apply buffs to it in the
 * same frame, then run UpdateExperienceSystem and LevelUpSystem.
 */
using Entitas;
using Zenject;

namespace Zalvevex
{
    public class ExperienceSystem : InjectableFeature
    {
        public ExperienceSystem(Contexts contexts, GameConfig config) : base("Experience systems")
        {
            Add(new AddExperienceForRoundSystem(contexts, config));
            Add(new ExperienceBuffSystem(contexts));
            Add(new UpdateExperienceSystem(contexts));
            Add(new LevelUpSystem(contexts, config));
        }
    }
}
