/*
 * Builds the base save system with the key and component index 32 that EnterGameplayTutorialSystem
 * reads back when resuming the tutorial.
 */
namespace Zalvevex
{
    public class SaveGameplayTutorialStepSystem : SaveComponentSystem<MetaEntity>
    {
        public SaveGameplayTutorialStepSystem(Contexts contexts) : base(contexts, contexts.meta, "tbs.gameplaytutorial.step")
        {
        }

        protected override int GetComponentIDX()
        {
            return 32;
        }
    }
}
