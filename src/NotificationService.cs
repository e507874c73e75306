/*
 * Queues notifications by name with a fire time pushed out of the configured quiet hours and hands
 * them to the Android notification plugin when the app is paused. On pause, queued entries are
 * scheduled only if the meta NotificationState is enabled. On resume, every configured id is
 * cancelled and the queue is cleared, so nothing queued before a pause survives the return. It
 * also raises the UI flag that asks the player once for permission.
 */
using System;
using System.Collections.Generic;
using Area730.Notifications;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex
{
    public class NotificationService
    {
        /// <summary>
        /// Persistent key holding whether the permission question has been answered, read and
        /// written only through IsAsked.
        /// </summary>
        private const string saveKeyAsk = "tbs.notifications.ask";
        
        public bool IsAsked
        {
            get => PersistentStorage.GetBool(saveKeyAsk, false);
            set => PersistentStorage.SetBool(saveKeyAsk, value);
        }
        
        /// <summary>
        /// Maps a notification name to its adjusted fire time; scheduling the same name again
        /// overwrites the earlier time.
        /// </summary>
        public Dictionary<string, DateTime> scheduledNotifications;
        
        private readonly Contexts _contexts;
        private readonly NotificationConfig _notificationConfig;
        
        private readonly bool _initialized;
        
        private readonly Action _registerAction;

        private bool _registered;
        
        public NotificationService(Contexts contexts, GameConfig config, AdFlowController adFlowController)
        {
            _contexts = contexts;
            _notificationConfig = config.notificationConfig;
            scheduledNotifications = new Dictionary<string, DateTime>();
            _initialized = true;
        }

        public void AskForNotifications()
        {
            if (!IsAsked)
            {
                // Only raises the flag; RegisterForNotificationQuestionSystem reacts to it and
                // sets IsAsked once answered.
                _contexts.ui.flagNotificationQuestion = true;
            }
        }

        public void RegisterForNotifications()
        {
            // Sets the meta flag that RegisterForNotificationSystem collects.
            _contexts.meta.flagNotificationRegister = true;
        }

        /// <summary>
        /// Moves a time inside the quiet window [safeHoursStartTime, safeHoursEndTime) forward to
        /// the window's end; other times come back unchanged. When start is greater than end the
        /// window wraps midnight. With start 22 and end 8, 23:15 becomes 08:00 the next day and
        /// 03:00 becomes 08:00 the same day.
        /// </summary>
        private DateTime getSafeTimeEnd(DateTime aDate)
        {
            if (_notificationConfig.safeHoursStartTime > _notificationConfig.safeHoursEndTime)
            {
                if (aDate.Hour >= _notificationConfig.safeHoursStartTime)
                {
                    return new DateTime(aDate.Year, aDate.Month, aDate.Day).AddDays(1)
                        .AddHours(_notificationConfig.safeHoursEndTime);
                }
                else if (aDate.Hour < _notificationConfig.safeHoursEndTime)
                {
                    return new DateTime(aDate.Year, aDate.Month, aDate.Day,
                        _notificationConfig.safeHoursEndTime, 0, 0);
                }
            }
            else if (aDate.Hour >= _notificationConfig.safeHoursStartTime
                     && aDate.Hour < _notificationConfig.safeHoursEndTime)
            {
                return new DateTime(aDate.Year, aDate.Month, aDate.Day,
                    _notificationConfig.safeHoursEndTime, 0, 0);
            }

            return aDate;
        }
        
        /// <summary>
        /// Mirror of getSafeTimeEnd that pulls a quiet-hours time back to the window's start. With
        /// start 22 and end 8, 23:15 becomes 22:00 the same day and 03:00 becomes 22:00 the
        /// previous day. In a same-day window from 1 to 6, 04:30 becomes 01:00.
        /// </summary>
        private DateTime getSafeTimeStart(DateTime aDate)
        {
            if (_notificationConfig.safeHoursStartTime > _notificationConfig.safeHoursEndTime)
            {
                if (aDate.Hour >= _notificationConfig.safeHoursStartTime)
                {
                    return new DateTime(aDate.Year, aDate.Month, aDate.Day,
                        _notificationConfig.safeHoursStartTime, 0, 0);
                }
                else if (aDate.Hour < _notificationConfig.safeHoursEndTime)
                {
                    return new DateTime(aDate.Year, aDate.Month, aDate.Day).AddDays(-1)
                        .AddHours(_notificationConfig.safeHoursStartTime);
                }
            }
            else if (aDate.Hour >= _notificationConfig.safeHoursStartTime
                     && aDate.Hour < _notificationConfig.safeHoursEndTime)
            {
                return new DateTime(aDate.Year, aDate.Month, aDate.Day,
                    _notificationConfig.safeHoursStartTime, 0, 0);
            }
            
            return aDate;
        }

        /// <summary>
        /// Pushing the time past quiet hours comes first; only if that lands after latestSendTime
        /// is it pulled back before them instead. With start 22, end 8, fireAt 23:00 and latest
        /// 07:00 next day, 08:00 is too late, so 22:00 is used. A default latestSendTime means no
        /// limit.
        /// </summary>
        public void ScheduleNotification(DateTime fireAt, string notification, DateTime latestSendTime = default(DateTime))
        {
            var safeTime = getSafeTimeEnd(fireAt);

            if (latestSendTime != default(DateTime) && safeTime > latestSendTime)
            {
                safeTime = getSafeTimeStart(fireAt);
            }
            scheduledNotifications[notification] = safeTime;
        }

        /// <summary>
        /// Cancels every id listed in the notification config, whether or not it was scheduled.
        /// </summary>
        public void CancelNotifications()
        {
            foreach (var notification in _notificationConfig.notificationConfig)
            {
                AndroidNotifications.cancelNotification(notification.id);
            }
        }

        /// <summary>
        /// pause true sends the queue only when notifications are enabled, otherwise leaves it
        /// queued. pause false cancels the configured ids and drops the queue.
        /// </summary>
        public void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                // Needs a NotificationState in meta, which InitNotificationSystem sets at startup.
                if (!_contexts.meta.notificationState.notificationsEnabled)
                    return;
                
                SendNotifications();
            }
            else
            {
                CancelNotifications();
                scheduledNotifications?.Clear();
            }
        }

        private void SendNotifications()
        {
            if (scheduledNotifications.Count > 0)
            {
                foreach (var notification in scheduledNotifications.Keys)
                {
                    // GetByName turns the queued name into its config entry with id, texts and
                    // icons.
                    SendNotification(scheduledNotifications[notification], _notificationConfig.GetByName(notification));
                }

                // Cleared after the loop, since removing entries while enumerating Keys would
                // throw.
                scheduledNotifications?.Clear();
            }
        }

        private void SendNotification(DateTime fireAt, Notification notification)
        {
            // Times already past are dropped rather than fired at once.
            if (fireAt < DateTime.Now)
                return;

            // Only the message is localized; the title is passed as stored.
            var message = LocalizationManager.GetLocalizedText(notification.message);
            var title = notification.title;

            var builder = new NotificationBuilder(notification.id, title, message);

            // Seconds from now with 30 added, truncated to a whole number and then turned into
            // milliseconds: a fireAt 10 minutes ahead gives 630 s and a delay of 630000.
            var delay = (long) (fireAt.AddSeconds(30) - DateTime.Now).TotalSeconds;
            builder
                .setDefaults(-1)
                .setAlertOnlyOnce(true)
                .setDelay(delay*1000)
                .setLargeIcon(notification.bigIcon)
                .setSmallIcon(notification.smallIcon)
                .setAutoCancel(true);
            AndroidNotifications.scheduleNotification(builder.build());
        }
    }
}
