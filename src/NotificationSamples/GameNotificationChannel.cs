/*
 * Value type describing one notification channel by id, display name and description, as passed to
 * GameNotificationsManager.Initialize.
 */
namespace NotificationSamples
{
    public struct GameNotificationChannel
    {
        public string Id;
        public string Name;
        public string Description;

        public GameNotificationChannel(string id, string name, string description)
        {
            Id = id;
            Name = name;
            Description = description;
        }
    }
}
