using System;
using System.Collections.Generic;

namespace Zalvevex.Common
{
    /// <summary>
    /// Queue of alerts shown one after another by ShowAll; pushed alerts go to the front.
    /// </summary>
    public class AlertManager : Manager<AlertManager>
    {
        readonly List<Alert> _alertQueue = new List<Alert>();
        readonly List<Action> _onShown = new List<Action>();
        bool _showing;

        protected List<Alert> AlertQueue
        {
            get { return _alertQueue; }
        }

        public bool IsEmpty
        {
            get { return _alertQueue.Count == 0; }
        }

        public void EnqueueAlert(Alert alert)
        {
            if (alert != null)
                _alertQueue.Add(alert);
        }

        public void PushAlert(Alert alert)
        {
            if (alert != null)
                _alertQueue.Insert(0, alert);
        }

        /// <summary>
        /// Puts the alerts in front, in their order.
        /// </summary>
        public void PushAlerts(IEnumerable<Alert> alerts)
        {
            if (alerts == null)
                return;
            _alertQueue.InsertRange(0, alerts);
            _alertQueue.RemoveAll(a => a == null);
        }

        /// <summary>
        /// Shows the queued alerts in turn, including ones added meanwhile, then calls completed.
        /// Called while alerts are showing, it only waits for the same end.
        /// </summary>
        public virtual void ShowAll(Action completed = null)
        {
            if (completed != null)
                _onShown.Add(completed);
            if (_showing)
                return;
            _showing = true;
            ShowNext();
        }

        void ShowNext()
        {
            if (_alertQueue.Count == 0)
            {
                _showing = false;
                var callbacks = _onShown.ToArray();
                _onShown.Clear();
                foreach (var callback in callbacks)
                    callback();
                return;
            }
            var alert = _alertQueue[0];
            _alertQueue.RemoveAt(0);
            bool done = false;
            alert.Show(() =>
            {
                if (done)
                    return;
                done = true;
                ShowNext();
            });
        }
    }
}
