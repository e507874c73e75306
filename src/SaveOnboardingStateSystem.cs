/*
 * Persists a meta component under the key that InitOnboardingStateSystem reads back; the base
 * class does the saving, and this override supplies the component index.
 */
using Entitas;
using Zalvevex.Common;

namespace Zalvevex
{
    public class SaveOnboardingStateSystem : SaveComponentSystem<MetaEntity>
    {
        public SaveOnboardingStateSystem(Contexts contexts) : base(contexts, contexts.meta, "tbs.onboardingState")
        {
        }

        protected override int GetComponentIDX()
        {
            return 55;
        }
    }
}
