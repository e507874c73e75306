/*
 * Declares the round components. On the meta context these are the unique round state, the
 * round-start and round-finished event-chain queues, and listener entities for round-state
 * changes. The requests context holds the unique round-start request flag.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    

    [Meta, Unique]
    public class RoundStateComponent : IComponent
    {
        public RoundState value;
    }

    [Meta]
    public class RoundStateListenerComponent : IComponent
    {
        public IRoundStateListener listener;
    }

    [Meta, Unique]
    public class RoundStartEventChainComponent : IComponent
    {
        /// <summary>
        /// Flushed by FlushRoundStartEventQueueSystem each time the round goes Idle.
        /// </summary>
        public Common.EventChainQueue queue;
    }
    
    [Meta, Unique]
    public class RoundFinishedEventQueueComponent : IComponent
    {
        public Common.EventChainQueue queue;
    }

    [Requests, Unique]
    public class RoundStartRequestComponent : IComponent { }
}
