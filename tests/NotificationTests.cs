/*
 * Schedules, replaces, cancels and opens notifications through Notifications.Ins, then inspects
 * the device platform held by its GameNotificationsManager, whose Channels and Pending lists show
 * what was registered.
 */
using System;
using System.Linq;
using NotificationSamples;
using Xunit;

public class NotificationTests : GameTest
{
    private static DeviceNotificationsPlatform Device =>
        (DeviceNotificationsPlatform)Scenes.Get<GameNotificationsManager>(Notifications.Ins, "manager").Platform;

    [Fact]
    public void ScheduleTwoCancelOneThenAll()
    {
        LaunchToMainScene();
        var at = new DateTime(2027, 1, 1, 9, 0, 0);

        Notifications.Ins.ScheduleNotification(at, "Come back", "Your run waits", 1);
        Notifications.Ins.ScheduleNotificationRepeating(at, TimeSpan.FromDays(1), "Daily", "New skins", 2);

        // A one-off notification goes to main_channel and a repeating one adds reminder_channel.
        Assert.Equal(new[] { "main_channel", "reminder_channel" }, Device.Channels.Select(c => c.Id));
        var daily = Device.Pending[1];
        Assert.Equal((2, "reminder_channel", TimeSpan.FromDays(1), "icon_small_notificator_icon"), (daily.Id.Value, daily.Group, daily.RepeatInterval.Value, daily.SmallIcon));
        Notifications.Ins.CancelNotification(1);
        Assert.Equal(new int?[] { 2 }, Device.Pending.Select(n => n.Id));
        Notifications.Ins.CancelAllNotifications();
        Assert.Empty(Device.Pending);
    }

    [Fact]
    public void RescheduleReplacesTheSameId()
    {
        LaunchToMainScene();

        Notifications.Ins.ScheduleNotification(new DateTime(2027, 1, 1), "Old", "old", 7);
        Notifications.Ins.ScheduleNotification(new DateTime(2027, 1, 2), "New", "new", 7);

        // Scheduling again with id 7 leaves a single pending notification, the newer one.
        Assert.Equal("New", Assert.Single(Device.Pending).Title);
    }

    [Fact]
    public void OpeningFromANotificationRaisesTheClickOnce()
    {
        LaunchToMainScene();
        Notifications.Ins.ScheduleNotification(new DateTime(2027, 1, 1), "Hi", "there", 3);
        int clicks = 0;
        Action<object> onClick = n => clicks++;
        Notifications.OnNotificationClicked += onClick;

        Device.OpenFromNotification(Device.Pending[0]);
        Notifications.Ins.gameObject.SendMessage("OnApplicationFocus", true);
        // Focus is sent twice to show that the click, with its analytics event, is raised only
        // once for each opening.
        Notifications.Ins.gameObject.SendMessage("OnApplicationFocus", true);
        Notifications.OnNotificationClicked -= onClick;

        Assert.Equal(1, clicks);
        Assert.Contains("LogEvent Notifications_Click | ", Logs);
    }
}
