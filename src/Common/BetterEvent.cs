using System;
using System.Collections.Generic;

namespace Zalvevex.Common
{
    /// <summary>
    /// A list of handlers called in the order they were added; Invoke works on a copy, so a
    /// handler may add or remove handlers while it runs. Usable with += and -=.
    /// </summary>
    public class BetterEvent
    {
        readonly List<Action> _handlers;

        public BetterEvent()
        {
            _handlers = new List<Action>();
        }

        public BetterEvent(int capacity)
        {
            _handlers = new List<Action>(capacity);
        }

        public void Add(Action handler)
        {
            if (handler != null)
                _handlers.Add(handler);
        }

        public void Remove(Action handler)
        {
            // Like a delegate, the last registration of the handler goes first.
            int index = _handlers.LastIndexOf(handler);
            if (index >= 0)
                _handlers.RemoveAt(index);
        }

        public void Invoke()
        {
            if (_handlers.Count == 0)
                return;
            foreach (var handler in _handlers.ToArray())
                handler();
        }

        public static BetterEvent operator +(BetterEvent e, Action handler)
        {
            if (e == null)
                e = new BetterEvent();
            e.Add(handler);
            return e;
        }

        public static BetterEvent operator -(BetterEvent e, Action handler)
        {
            if (e != null)
                e.Remove(handler);
            return e;
        }
    }
}
