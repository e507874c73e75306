/*
 * Groups the powerup panel open and close systems into one feature; the open system executes
 * first.
 */
using Entitas;

namespace Zalvevex.Endless.UI
{
    public class PowerupPanelSystem : Feature
    {
        public PowerupPanelSystem(Contexts contexts, GameConfig config) : base("Powerup Panel System")
        {
            Add(new OpenPowerupPanelSystem(contexts));
            Add(new ClosePowerupPanelSystem(contexts));
        }
    }
}
