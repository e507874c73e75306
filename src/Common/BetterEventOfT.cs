/*
 * Keeps an ordered list of one-argument handlers, and Invoke passes the same value to each one in
 * the order they were added. The + and - operators let a null field be used like an event, with
 * the instance made on the first +=.
 */
using System;
using System.Collections.Generic;

namespace Zalvevex.Common
{
    /// <summary>
    /// BetterEvent whose handlers take one argument.
    /// </summary>
    public class BetterEvent<T>
    {
        readonly List<Action<T>> _handlers;

        public BetterEvent()
        {
            _handlers = new List<Action<T>>();
        }

        public BetterEvent(int capacity)
        {
            _handlers = new List<Action<T>>(capacity);
        }

        public void Add(Action<T> handler)
        {
            if (handler != null)
                _handlers.Add(handler);
        }

        public void Remove(Action<T> handler)
        {
            // Only the last matching registration is removed, so a handler added twice is still
            // called once after one removal; an unknown handler is ignored.
            int index = _handlers.LastIndexOf(handler);
            if (index >= 0)
                _handlers.RemoveAt(index);
        }

        public void Invoke(T value)
        {
            if (_handlers.Count == 0)
                return;
            // Looping over a copy lets a handler add or remove handlers without breaking the loop;
            // such changes apply from the next Invoke.
            foreach (var handler in _handlers.ToArray())
                handler(value);
        }

        public static BetterEvent<T> operator +(BetterEvent<T> e, Action<T> handler)
        {
            if (e == null)
                e = new BetterEvent<T>();
            e.Add(handler);
            return e;
        }

        public static BetterEvent<T> operator -(BetterEvent<T> e, Action<T> handler)
        {
            if (e != null)
                e.Remove(handler);
            return e;
        }
    }
}
