/*
 * Named feature holding the single system that refreshes panels when the game enters the main
 * menu.
 */
namespace Zalvevex
{
    public class UpdatePanelsSystem : InjectableFeature
    {
        public UpdatePanelsSystem(Contexts contexts, GameConfig config) : base("Update Panels System")
        {
            Add(new TriggerPanelsUpdateSystem(contexts, config));
        }
    }
}
