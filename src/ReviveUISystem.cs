/*
 * Groups the revive panel systems into one feature; the wait-for-input panel system runs before
 * the modal system.
 */
using Entitas;
using Zalvevex.Revive;


namespace Zalvevex
{

    public class ReviveUISystem : Feature
    {
        public ReviveUISystem(Contexts contexts, GameConfig gameConfig)
        {
            Add(new OpenWaitForUserInputPanelSystem(contexts));
            Add(new OpenReviveModalSystem(contexts));
        }
    }
}
