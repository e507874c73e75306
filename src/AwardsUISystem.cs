/*
 * Feature for the double-coins button UI; the show system is added before the hide system, and the
 * config argument is not used.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    public class AwardsUISystem : InjectableFeature
    {
        public AwardsUISystem(Contexts contexts, GameConfig config) : base("Awards UI Systems")
        {
            Add(new Awards.UI.ShowDoubleCoinsButtonSystem(contexts));
            Add(new Awards.UI.HideDoubleCoinsButtonSystem(contexts));
        }
    }
}
