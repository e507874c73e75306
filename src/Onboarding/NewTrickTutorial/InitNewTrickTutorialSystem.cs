/*
 * Restores an in-progress new-trick tutorial at startup from the key that
 * SaveNewTrickTutorialSystem writes; if nothing is stored, no tutorial is set.
 */
using Entitas;
using Zenject;
using Zalvevex.Common;

namespace Zalvevex.Onboarding.NewTrickTutorial
{
    public class InitNewTrickTutorialSystem : IInitializeSystem
    {
        Contexts _contexts;

        public InitNewTrickTutorialSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Initialize()
        {
            var safe = PersistentStorage.GetObject<NewTrickTutorialComponent>("tbs.newTrickTutorial");
            if (safe != null) _contexts.meta.SetNewTrickTutorial(safe.trickId);
        }
    }
}
