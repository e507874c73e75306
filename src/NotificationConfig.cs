/*
 * Asset holding notification definitions and timing settings, looked up by name through a
 * dictionary that is refilled from the list on every GetByName call.
 */
using System.Collections.Generic;
using UnityEngine;

public class NotificationConfig : ScriptableObject
{
    public int safeHoursStartTime;
    public int safeHoursEndTime;
    public int earlyMatchEndTime;
    public int lateMatchEndTime;
    public List<Notification> notificationConfig = new List<Notification>();

    Dictionary<string, Notification> _notificationMap = new Dictionary<string, Notification>();

    public void Init()
    {
        foreach (Notification notification in notificationConfig)
        {
            // If two entries share a name, the later one wins.
            _notificationMap[notification.name] = notification;
        }
    }

    public Notification GetByName(string name)
    {
        Init();
        // The dictionary indexer throws KeyNotFoundException for an unknown name.
        return _notificationMap[name];
    }
}
