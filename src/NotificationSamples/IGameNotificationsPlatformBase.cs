namespace NotificationSamples
{
    /// <summary>
    /// The device's notification service.
    /// </summary>
    public interface IGameNotificationsPlatform
    {
        IGameNotification CreateNotification();
        void ScheduleNotification(IGameNotification notification);
        void CancelNotification(int notificationId);
        void CancelAllScheduledNotifications();
        /// <summary>
        /// The notification the app was opened from, or null.
        /// </summary>
        IGameNotification GetLastNotification();
    }
}
