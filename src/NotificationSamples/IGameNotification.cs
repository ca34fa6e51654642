using System;

namespace NotificationSamples
{
    /// <summary>
    /// One notification as the game fills it before scheduling.
    /// </summary>
    public interface IGameNotification
    {
        int? Id { get; set; }
        string Title { get; set; }
        string Body { get; set; }
        DateTime? DeliveryTime { get; set; }
        TimeSpan? RepeatInterval { get; set; }
        int? BadgeNumber { get; set; }
        string Group { get; set; }
        string SmallIcon { get; set; }
        string LargeIcon { get; set; }
    }
}
