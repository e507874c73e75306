/*
 * Combines the powerup panel feature and the Endless result screen feature, executed in that
 * order.
 */
using Entitas;
using Zalvevex.Endless.UI;
using Zalvevex.Endless.UI.ResultScreen;

namespace Zalvevex
{
    public class EndlessModeUISystem : InjectableFeature
    {
        public EndlessModeUISystem(Contexts contexts, GameConfig config) : base("Endless Mode UI system")
        {
            Add(new PowerupPanelSystem(contexts, config));
            Add(new EndlessResultScreenSystem(contexts));
        }
    }
}
