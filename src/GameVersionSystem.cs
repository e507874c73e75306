/*
 * Version feature: check support first, then run the outdated-version popup system.
 */
namespace Zalvevex
{
    public class GameVersionSystem : InjectableFeature
    {
        public GameVersionSystem(Contexts contexts, GameConfig config) : base("Check Version System")
        {
            Add(new CheckVersionSystem(contexts));
            Add(new ShowOutdatedVersionPopupSystem(contexts));
        }
    }
}
