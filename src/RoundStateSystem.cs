/*
 * Assembles the round feature in execution order: initialisers seed the round state and queues,
 * start requests become Idle, and reactive systems respond to state changes. BeginRoundSystem and
 * HandleRoundStartRequestSystem are added before the flush systems, so an Idle they set is handled
 * by those systems in the same pass.
 */
using Entitas;
using Zalvevex.Round;

namespace Zalvevex
{

    public class RoundStateSystem : Feature
    { 
        public RoundStateSystem(Contexts contexts, GameConfig config)
        : base ("RoundSystem")
        {
            Add(new InitRoundStateSystem(contexts));
            Add(new InitRoundStartedEventQueueSystem(contexts));
            Add(new InitRoundFinishedEventQueueSystem(contexts));
            Add(new HandleRoundStartRequestSystem(contexts));
            Add(new BeginRoundSystem(contexts));
            Add(new ChangeInputOnRoundStateChangedSystem(contexts));
            Add(new AddInputBlockSystem(contexts));
            Add(new FlushRoundStartEventQueueSystem(contexts));
            Add(new FlushRoundFinishedQueueSystem(contexts));
            Add(new NotifyRoundStateListenerSystem(contexts));
        }
    }
}
