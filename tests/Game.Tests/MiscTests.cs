using UnityEngine;
using Xunit;

// J40 timers and push notices
public class MiscTests
{
    [Fact]
    public void APauseSchedulesTheStaminaNoticesAndAResumeCancelsThem()
    {
        if (GameRun.Isolate()) return;
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        Assert.Equal("", Player.Command("pause"));
        LocalNotification[] n = NotificationServices.scheduledLocalNotifications;
        Assert.Equal(new[] { "每天12点可以领体力了。", "每天18点可以领体力了。" }, System.Array.ConvertAll(n, x => x.alertBody));
        Assert.Equal(new[] { 12, 18 }, System.Array.ConvertAll(n, x => x.fireDate.Hour));
        Assert.Equal("", Player.Command("resume"));
        Assert.Empty(NotificationServices.scheduledLocalNotifications);
        Assert.Empty(PlayerLoop.Errors);
    }
}
