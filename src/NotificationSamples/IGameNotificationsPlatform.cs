/*
 * Declares a generic platform interface that adds typed notification creation and scheduling to
 * its non-generic base.
 */
namespace NotificationSamples
{
    public interface IGameNotificationsPlatform<TNotificationType> : IGameNotificationsPlatform where TNotificationType: IGameNotification
    {
        TNotificationType CreateNotification();
        void ScheduleNotification(TNotificationType notification);
    }
}
