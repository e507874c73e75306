/*
 * Adds the alert-panel systems; the clearing system runs before the main-menu flag setter.
 */
namespace Zalvevex
{
    class FreeAwardsUISystem : InjectableFeature
    {
        public FreeAwardsUISystem(Contexts contexts, GameConfig config) : base("FreeAwards UI Systems")
        {
            Add(new ClearAlertPanelQueueSystem(contexts));
            Add(new SetAlertQueueDirtySystem(contexts));
        }
    }
}
