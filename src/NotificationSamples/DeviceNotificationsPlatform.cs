using System.Collections.Generic;
using System.Linq;

namespace NotificationSamples
{
    /// <summary>
    /// Plain stand-in for the device's notification service, which can't be had here: it keeps the
    /// channels and the pending notifications, and shows nothing. OpenFromNotification is the host's
    /// way to open the app from a delivered notification.
    /// </summary>
    public class DeviceNotificationsPlatform : IGameNotificationsPlatform<DeviceNotification>
    {
        public readonly List<GameNotificationChannel> Channels;
        public readonly List<DeviceNotification> Pending = new List<DeviceNotification>();
        private DeviceNotification _lastNotification;

        public DeviceNotificationsPlatform(IEnumerable<GameNotificationChannel> channels)
        {
            Channels = channels.ToList();
        }

        public DeviceNotification CreateNotification()
        {
            return new DeviceNotification();
        }

        public void ScheduleNotification(DeviceNotification notification)
        {
            Pending.Add(notification);
        }

        IGameNotification IGameNotificationsPlatform.CreateNotification()
        {
            return CreateNotification();
        }

        void IGameNotificationsPlatform.ScheduleNotification(IGameNotification notification)
        {
            ScheduleNotification((DeviceNotification)notification);
        }

        public void CancelNotification(int notificationId)
        {
            Pending.RemoveAll(notification => notification.Id == notificationId);
        }

        public void CancelAllScheduledNotifications()
        {
            Pending.Clear();
        }

        public void OpenFromNotification(DeviceNotification notification)
        {
            _lastNotification = notification;
        }

        /// <summary>
        /// The notification the app was opened from; handed out once.
        /// </summary>
        public IGameNotification GetLastNotification()
        {
            var notification = _lastNotification;
            _lastNotification = null;
            return notification;
        }
    }
}
