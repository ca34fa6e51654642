/// <summary>
/// Groups compile-time strings for two notification channels, each given an identifier, display
/// name and description, plus the names of a small and a large notification icon.
/// </summary>
public struct NOTIFICATION_CONFIG
{
    public const string MainChannel = "main_channel";
    public const string MainChannelName = "Default Game Channel";
    public const string MainChannelDescription = "Generic notifications";

    public const string ReminderChannel = "reminder_channel";
    public const string ReminderChannelName = "Reminder Channel";
    public const string ReminderChannelDescription = "Reminder notifications";

    public const string SmallNotificationName = "icon_small_notificator_icon";
    public const string LargeNotificationName = "icon_large_notificator_icon";
}
