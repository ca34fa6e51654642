/*
 * Component that forwards notification calls to a DeviceNotificationsPlatform. Initialize must run
 * first, because it builds the platform from the given channels. Every other method calls Platform
 * directly, so before Initialize they throw NullReferenceException. Initialized reports whether
 * the platform exists, and calling Initialize again replaces it.
 */
using UnityEngine;

namespace NotificationSamples
{
    /// <summary>
    /// Hands the game's notifications to the device's notification service.
    /// </summary>
    public class GameNotificationsManager : MonoBehaviour
    {
        public IGameNotificationsPlatform Platform { get; private set; }

        public bool Initialized => Platform != null;

        public void Initialize(params GameNotificationChannel[] channels)
        {
            Platform = new DeviceNotificationsPlatform(channels);
        }

        public IGameNotification CreateNotification()
        {
            return Platform.CreateNotification();
        }

        public void ScheduleNotification(IGameNotification notification)
        {
            Platform.ScheduleNotification(notification);
        }

        public void CancelNotification(int notificationId)
        {
            Platform.CancelNotification(notificationId);
        }

        public void CancelAllNotifications()
        {
            Platform.CancelAllScheduledNotifications();
        }

        public IGameNotification GetLastNotification()
        {
            return Platform.GetLastNotification();
        }
    }
}
