/*
 * Tests the way into the game: the server notice, the login window, choosing a server, refusals
 * for a wrong password and for maintenance, a session made stale by a second sign-in, and the
 * platform login without a window. Each test isolates itself and boots the client; SignIn waits
 * for the login state before typing. Current reads the client's state machine, and the tests use
 * it to wait for and check each stage.
 */
using System;
using App.Babies;
using App.GameFlags;
using Attributes;
using BattleModel;
using Game.Core;
using UnityEngine;
using Xunit;

// server notice, pick a server, log in and re-login
public class LoginTests
{
    /// <summary>
    /// Null until the main state machine exists.
    /// </summary>
    public static State Current { get { return PlayerManager.Ins.mainState == null ? null : PlayerManager.Ins.mainState.GetCurrentState(); } }

    public static string NewEmail() { return Guid.NewGuid().ToString("N") + "@test"; }

    // at the login screen: types the account and taps the login button
    public static void SignIn(string email, string password)
    {
        GameRun.Frames(() => Current is LoginState);
        Assert.Equal("", Player.Command("type login_email " + email));
        Assert.Equal("", Player.Command("type login_password " + password));
        GameRun.Tap("login_button");
    }

    [Fact]
    public void ServerNoticeFromTheSettingsAddressIsShownAtLogin()
    {
        if (GameRun.Isolate()) return;
        Player.Boot();
        // The notice is shown once its label has text.
        GameRun.Frames(() => Current is LoginState && UICollector.Ins.Panel_Notice.transform.Find("notice_text").GetComponent<UILabel>().text != "");
        // The notice's address stored in PlayerPrefs is the configured one.
        Assert.Equal(App.ServerConfig.ServerConfig2.gg_IP, PlayerPrefs.GetString("svrNotice_url"));
        GameRun.Tap("notice_close");
        Assert.Null(GameObject.Find("Panel_Notice"));
        Assert.NotNull(GameObject.Find("login_email"));
    }

    [Fact]
    public void NewAccountPicksTheServerAndGoesToRoleCreation()
    {
        if (GameRun.Isolate()) return;
        Player.Boot();
        SignIn(NewEmail(), "pw");
        // The server list is shown once its status reads normal.
        GameRun.Frames(() => Player.Screen().Contains("\"正常\""));
        GameRun.Tap("server_1");
        GameRun.Frames(() => Current is AvatarSelectState);
        // A new account goes from the chosen server to role creation.
        Assert.Equal(1, ServerManager.Ins.curServerID);
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void ServerUnderMaintenanceIsGreyedAndRefused()
    {
        if (GameRun.Isolate()) return;
        // Status 4 marks the server as under maintenance; Isolate sets it back to 1 before the
        // next test.
        GameRun.Server.ServerStatus = 4;
        Player.Boot();
        SignIn(NewEmail(), "pw");
        GameRun.Frames(() => Player.Screen().Contains("\"维护\""));
        Assert.Contains("[9C9C9C]", GameObject.Find("server_1").GetComponent<bt_server_infoNear>().name.text);
        Assert.False(GameObject.Find("server_1").collider.enabled);
        // The tap is refused because the entry's collider is disabled.
        Assert.Equal("no tap: the collider of server_1 is disabled", Player.Command("tap server_1"));
        Assert.IsType<LoginState>(Current);
    }

    [Fact]
    public void WrongPasswordIsRefused()
    {
        if (GameRun.Isolate()) return;
        string email = NewEmail();
        // The account exists on the server with the password "right".
        GameRun.Server.Accounts.SignIn(email, "right");
        Player.Boot();
        SignIn(email, "wrong");
        GameRun.Frames(() => Player.Screen().Contains("账号或密码错误"));
        Assert.Null(GameObject.Find("Panel_SelServer"));
        // The client holds no token after the refusal.
        Assert.Equal("", PlayerManager.Ins.AccInfo.token);
    }

    [Fact]
    public void DroppedSessionReturnsToLoginAndTheAccountGoesStraightToTheMainMenu()
    {
        if (GameRun.Isolate()) return;
        string email = NewEmail();
        Player.Boot();
        RoleTests.CreateRole(email);
        // This sign-in happens directly on the server, which makes the client's token stale.
        GameRun.Server.Accounts.SignIn(email, "pw");        // signed in elsewhere: this client's token is stale
        DataLoader.Ins.a();
        // The re-login prompt appears after DataLoader.Ins.a() runs.
        GameRun.Frames(() => Player.Screen().Contains("需要重新登录"));
        GameRun.Tap("ConfirmButton");
        SignIn(email, "pw");
        // An account that already has a role goes from login straight to the main menu, with no
        // server choice.
        GameRun.Frames(() => Current is MainMenuState);
        Assert.Null(GameObject.Find("Panel_SelServer"));
    }

    [Fact]
    public void PlatformLoginSignsInWithoutTheLoginWindow()
    {
        if (GameRun.Isolate()) return;
        // Turning development mode off selects the platform login, which shows no email window.
        GameConfig.Ins.is_develop = false;
        Player.Boot();
        GameRun.Frames(() => Player.Screen().Contains("\"正常\""));
        Assert.IsType<PlatformLoginState>(Current);
        Assert.Null(GameObject.Find("login_email"));
        GameRun.Tap("server_1");
        GameRun.Frames(() => Current is AvatarSelectState);
    }
}
