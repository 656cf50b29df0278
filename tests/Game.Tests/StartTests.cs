using App.GameFlags;
using Attributes;
using Game.Core;
using UnityEngine;
using Xunit;

public class StartTests
{
    static State Current { get { return PlayerManager.Ins.mainState == null ? null : PlayerManager.Ins.mainState.GetCurrentState(); } }

    [Fact]
    public void BootsToLoginWithConfigLoaded()
    {
        if (GameRun.Isolate()) return;
        Player.Boot();
        GameRun.Frames(() => Current is LoginState);
        Assert.NotNull(RoleConfigStore.Instance.GetRole(5014));
        Assert.NotNull(GameObject.Find("login_email"));
        Assert.Empty(PlayerLoop.Errors);
    }
}
