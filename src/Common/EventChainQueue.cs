using System;
using System.Collections.Generic;

namespace Zalvevex.Common
{
    /// <summary>
    /// Events run one after another: each gets a callback that starts the next one. Events are
    /// taken off the queue as they run, so the queue can be filled again for the next round.
    /// </summary>
    public class EventChainQueue
    {
        readonly LinkedList<ChainedEvent> _events = new LinkedList<ChainedEvent>();
        readonly List<Action> _onDone = new List<Action>();
        bool _running;

        public bool IsEmpty
        {
            get { return _events.Count == 0 && !_running; }
        }

        public void Enqueue(ChainedEvent chainedEvent)
        {
            _events.AddLast(chainedEvent);
        }

        public void Enqueue(Action<Action> action)
        {
            Enqueue(new ChainedEvent(action));
        }

        /// <summary>
        /// Puts the event in front, so it runs next.
        /// </summary>
        public void Push(ChainedEvent chainedEvent)
        {
            _events.AddFirst(chainedEvent);
        }

        public void Push(Action<Action> action)
        {
            Push(new ChainedEvent(action));
        }

        /// <summary>
        /// Runs every queued event in order and then onDone (may be null). Called while a chain
        /// runs, it only adds onDone to the end of that chain.
        /// </summary>
        public void NotifyAll(Action onDone)
        {
            if (onDone != null)
                _onDone.Add(onDone);
            if (_running)
                return;
            _running = true;
            Next();
        }

        void Next()
        {
            if (_events.Count == 0)
            {
                _running = false;
                var callbacks = _onDone.ToArray();
                _onDone.Clear();
                foreach (var callback in callbacks)
                    callback();
                return;
            }
            var current = _events.First.Value;
            _events.RemoveFirst();
            bool called = false;
            current.Run(() =>
            {
                // A second call of the same callback does not skip an event.
                if (called)
                    return;
                called = true;
                Next();
            });
        }

        public class ChainedEvent
        {
            readonly Action<Action> _action;

            public ChainedEvent(Action<Action> action)
            {
                _action = action;
            }

            internal void Run(Action next)
            {
                if (_action == null)
                    next();
                else
                    _action(next);
            }
        }
    }
}
