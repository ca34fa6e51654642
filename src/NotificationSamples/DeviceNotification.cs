/*
 * Notification data handed to the device platform. Nullable numbers and times stay null until set,
 * so an unset value can be told apart from zero.
 */
using System;

namespace NotificationSamples
{
    public class DeviceNotification : IGameNotification
    {
        public int? Id { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public DateTime? DeliveryTime { get; set; }
        public TimeSpan? RepeatInterval { get; set; }
        public int? BadgeNumber { get; set; }
        public string Group { get; set; }
        public string SmallIcon { get; set; }
        public string LargeIcon { get; set; }
    }
}
