/*
 * Feature grouping the one system that refreshes trick views when a trick is unlocked.
 */
namespace Zalvevex
{
    public class TricksUISystem : InjectableFeature
    {
        public TricksUISystem(Contexts contexts, GameConfig config)
        {
            Add(new RerfreshTrickViewSystem(contexts));
        }
    }
}
