/*
 * Step that finishes on a click from clickable, falling back to a Clickable on the same object.
 * StartState wires the click handler, so it must run before StartAnimation. A click before start
 * counts only with canClickEarly, and then the step finishes as soon as it starts.
 */
using System;
using UnityEngine.EventSystems;

namespace Zalvevex
{
    public class WaitForClick : TweenAnimation
    {
        public Clickable clickable;

        public bool canClickEarly;

        bool _clicked;
        bool _started;
        
        public override void StartAnimation(Action callback = null)
        {
            base.StartAnimation(callback);
            _started = true;
            // With no clickable, nothing could end the wait, so it finishes immediately.
            if (clickable == null || _clicked)
            {
                Finished();
            }
        }

        public override void StartState()
        {
            _clicked = false;
            _started = false;

            if (clickable == null)
            {
                clickable = GetComponent<Clickable>();
            }

            if (clickable != null)
            {
                clickable.clicked = (e) =>
                {
                    Click();
                };
            }
        }

        protected void Click()
        {
            if (canClickEarly || _started)
            {
                _clicked = true;
            }

            if (_started)
            {
                Finished();
            }
        }

        protected override void Finished(bool runCallback = true)
        {
            if (clickable != null)
            {
                clickable.clicked = null;
            }

            base.Finished(runCallback);
        }
    }
}
