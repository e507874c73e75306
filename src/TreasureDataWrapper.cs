using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zalvevex
{
    /// <summary>
    /// Queues analytics events until they are sent. The upload service behind it is a plain
    /// stand-in: sent events are logged and kept in UploadedEvents; nothing leaves the machine.
    /// </summary>
    public class TreasureDataWrapper
    {
        readonly List<Dictionary<string, object>> _pendingEvents = new List<Dictionary<string, object>>();
        readonly List<Dictionary<string, object>> _uploadedEvents = new List<Dictionary<string, object>>();

        public IList<Dictionary<string, object>> PendingEvents => _pendingEvents;
        public IList<Dictionary<string, object>> UploadedEvents => _uploadedEvents;

        public void AddEvent(Dictionary<string, object> data)
        {
            _pendingEvents.Add(data);
        }

        public void UploadEvents()
        {
            foreach (var data in _pendingEvents)
            {
                Debug.Log("TreasureData event: " + string.Join(", ", data.Select(c => c.Key + "=" + c.Value)));
                _uploadedEvents.Add(data);
            }
            _pendingEvents.Clear();
        }

        /// <summary>
        /// Sends what is still queued, then closes the session.
        /// </summary>
        public void EndSession()
        {
            UploadEvents();
            Debug.Log("TreasureData session ended");
        }
    }
}
