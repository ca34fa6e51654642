/*
 * Wraps a game notifications manager. It creates a main channel and a reminder channel at Start,
 * then schedules one-shot notifications on the main channel and repeating ones on the reminder
 * channel, each keyed by an int id. When the app regains focus, it reports the last notification,
 * if there is one, to listeners and to analytics.
 */
using System;
using UnityEngine;
using NotificationSamples;

public class Notifications : Singleton<Notifications>
{
    private const string mainChannel = "main_channel";
    private const string mainChannelName = "Default Game Channel";
    private const string mainChannelDescription = "Generic notifications";

    private const string reminderChannel = "reminder_channel";
    private const string reminderChannelName = "Reminder Channel";
    private const string reminderChannelDescription = "Reminder notifications";

    private const string smallNotificationName = "icon_small_notificator_icon";
    private const string largeNotificationName = "icon_large_notificator_icon";

    private const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";

    private const string NotificationID = "NotificationID_";

    [SerializeField]
    protected NotificationSamples.GameNotificationsManager manager;

    public static event Action<object> OnNotificationClicked;

    private bool _isOpenedGame;

    private void Start()
    {
        InitNotificationChannel();
    }

    void OnApplicationFocus(bool hasFocus)
    {
        // Nothing is reported before the manager is initialized or while the app is losing focus.
        if (!hasFocus || !manager.Initialized) return;
        IGameNotification notification = manager.GetLastNotification();
        if (notification == null) return;
        OnNotificationClicked?.Invoke(notification);
        AnalyticUtils.LogEvent(EventName.Notifications_Click);
    }

    private void InitNotificationChannel()
    {
        // Both channels are registered here. The scheduling methods rely on the main and reminder
        // channel ids defined above.
        manager.Initialize(new GameNotificationChannel(mainChannel, mainChannelName, mainChannelDescription),
            new GameNotificationChannel(reminderChannel, reminderChannelName, reminderChannelDescription));
    }

    /// <summary>
    /// Builds one notification from the arguments and schedules it. Its Group is set to the channel
    /// id, and the default icons are the small and large names defined above.
    /// </summary>
    private void SendNotification(int? id, string title, string body, DateTime? deliveryTime, TimeSpan? repeatTime, int? badgeNumber = null, bool reschedule = false, string channelId = mainChannel, string smallIcon = smallNotificationName, string largeIcon = largeNotificationName)
    {
        IGameNotification notification = manager.CreateNotification();
        notification.Id = id;
        notification.Title = title;
        notification.Body = body;
        notification.DeliveryTime = deliveryTime;
        notification.RepeatInterval = repeatTime;
        notification.BadgeNumber = badgeNumber;
        notification.Group = channelId;
        notification.SmallIcon = smallIcon;
        notification.LargeIcon = largeIcon;
        // With reschedule set, any pending notification with the same id is cancelled first. A
        // null id skips this step.
        if (reschedule && id.HasValue)
        {
            manager.CancelNotification(id.Value);
        }
        manager.ScheduleNotification(notification);
    }

    public void CancelAllNotifications()
    {
        manager.CancelAllNotifications();
    }
    /// <summary>
    /// A notification of the same id is replaced.
    /// </summary>
    public void ScheduleNotification(DateTime deliveryTime, string title, string body, int id)
    {
        // The delivery time is fixed, there is no repeat, and it goes on the main channel.
        SendNotification(id, title, body, deliveryTime, null, reschedule: true);
    }

    public void ScheduleNotificationRepeating(DateTime? deliveryTime, TimeSpan repeatTime, string title, string body, int id)
    {
        // A null deliveryTime is passed to the manager unchanged, and the repeat interval is
        // repeatTime.
        SendNotification(id, title, body, deliveryTime, repeatTime, reschedule: true, channelId: reminderChannel);
    }

    public void CancelNotification(int id)
    {
        manager.CancelNotification(id);
    }
}
