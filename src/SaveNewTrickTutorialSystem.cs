/*
 * Persists a meta component under the key that InitNewTrickTutorialSystem reads back; the base
 * class does the saving, and this override supplies the component index.
 */
using Entitas;
using Zalvevex.Common;

namespace Zalvevex
{
    public class SaveNewTrickTutorialSystem : SaveComponentSystem<MetaEntity>
    {
        public SaveNewTrickTutorialSystem(Contexts contexts) : base(contexts, contexts.meta, "tbs.newTrickTutorial")
        {
        }

        protected override int GetComponentIDX()
        {
            return 48;
        }
    }
}
