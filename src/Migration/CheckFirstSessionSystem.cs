/*
 * Marks the launch as a first session when the paying-user key was never stored. This must run
 * before RunMigrationsSystem, which then skips all migrations.
 */
using Entitas;
using Zalvevex.Common;

namespace Zalvevex.Migration
{
	public class CheckFirstSessionSystem : IInitializeSystem
    {
        private readonly Contexts _contexts;

        public CheckFirstSessionSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Initialize()
        {
            if (!PersistentStorage.HasKey("tbs.isPayingUser"))
            {
                _contexts.meta.isFirstSession = true;
            }
        }
    }
}
