/*
 * Base for animation steps. StartAnimation stores the completion callback, Finished runs it at
 * most once (or skips it when asked) and then clears it, and StopAnimation ends the step through
 * Finished.
 */
using System;
using Zalvevex.Common;

namespace Zalvevex
{
    public abstract class TweenAnimation : Base
    {
        protected Action _callback;

        public abstract void StartState();

        public virtual void StartAnimation(Action callback = null)
        {
            _callback = callback;
        }

        public virtual void StopAnimation(bool runCallback = true)
        {
            Finished(runCallback);
        }

        protected virtual void Finished(bool runCallback = true)
        {
            if (_callback != null)
            {
                if (runCallback)
                {
                    _callback();
                }
                _callback = null;
            }
        }
    }
}
