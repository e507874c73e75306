// Stand-in for the Area730 Android notifications plugin (not served by any registry): nothing is
// posted; scheduled notifications are kept in AndroidNotifications.Scheduled so that a run can
// show them, and cancelling removes them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Area730.Notifications
{
    public class Notification
    {
        public int Id;
        public string Title;
        public string Body;
        public DateTime FireAt;
        public int Defaults;
        public bool AlertOnlyOnce;
        public bool AutoCancel;
        public string LargeIcon;
        public string SmallIcon;

        public override string ToString()
        {
            return "#" + Id + " " + Title + ": " + Body + " at " + FireAt;
        }
    }

    public class NotificationBuilder
    {
        readonly Notification _notification;
        long _delayMilliseconds;

        public NotificationBuilder(int id, string title, string body)
        {
            _notification = new Notification { Id = id, Title = title, Body = body };
        }

        public NotificationBuilder setDefaults(int defaults)
        {
            _notification.Defaults = defaults;
            return this;
        }

        public NotificationBuilder setAlertOnlyOnce(bool alertOnlyOnce)
        {
            _notification.AlertOnlyOnce = alertOnlyOnce;
            return this;
        }

        public NotificationBuilder setDelay(long delayMilliseconds)
        {
            _delayMilliseconds = delayMilliseconds;
            return this;
        }

        public NotificationBuilder setLargeIcon(string icon)
        {
            _notification.LargeIcon = icon;
            return this;
        }

        public NotificationBuilder setSmallIcon(string icon)
        {
            _notification.SmallIcon = icon;
            return this;
        }

        public NotificationBuilder setAutoCancel(bool autoCancel)
        {
            _notification.AutoCancel = autoCancel;
            return this;
        }

        // The delay counts from the moment the notification is built.
        public Notification build()
        {
            _notification.FireAt = DateTime.Now.AddMilliseconds(_delayMilliseconds);
            return _notification;
        }
    }

    public static class AndroidNotifications
    {
        public static readonly List<Notification> Scheduled = new List<Notification>();

        // A notification with the same id replaces the earlier one, as on Android.
        public static void scheduleNotification(Notification notification)
        {
            cancelNotification(notification.Id);
            Scheduled.Add(notification);
            Debug.Log("Notification scheduled: " + notification);
        }

        public static void cancelNotification(int id)
        {
            Scheduled.RemoveAll(n => n.Id == id);
        }
    }
}
