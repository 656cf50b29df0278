using App.GameFlags;
using UnityEngine;
using Xunit;

// timers and push notices
public class MiscTests
{
    // a new role at the main menu; its player on the server stand-in
    static GameServer.Player NewRole()
    {
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        // Single throws if there is not exactly one player with this name.
        return System.Linq.Enumerable.Single(GameRun.Server.Players.All(), x => x.Name == PlayerManager.Ins.theMe.NickName);
    }

    [Fact]
    public void APauseSchedulesTheStaminaNoticesAndAResumeCancelsThem()
    {
        if (GameRun.Isolate()) return;
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        // An empty answer means the pause was done.
        Assert.Equal("", Player.Command("pause"));
        LocalNotification[] n = NotificationServices.scheduledLocalNotifications;
        Assert.Equal(new[] { "每天12点可以领体力了。", "每天18点可以领体力了。" }, System.Array.ConvertAll(n, x => x.alertBody));
        Assert.Equal(new[] { 12, 18 }, System.Array.ConvertAll(n, x => x.fireDate.Hour));
        // Every notice must lie in the future and repeat daily, whatever hour the test runs at.
        Assert.All(n, x => Assert.True(x.fireDate > System.DateTime.Now && x.repeatInterval == CalendarUnit.Day));
        Assert.Equal("", Player.Command("resume"));
        Assert.Empty(NotificationServices.scheduledLocalNotifications);
        Assert.Empty(PlayerLoop.Errors);
    }

    // the server's stamina grows by one every 300 s since sta_update_time, reaching the client with the next answer's info
    [Fact]
    public void StaminaRegainedOverTimeUpToItsCap()
    {
        if (GameRun.Isolate()) return;
        var p = NewRole();
        // 3 * 300 + 10 s ago means three whole periods, giving 100 + 3 = 103. The extra 10 s make
        // no fourth.
        p.Sta = 100; p.StaUpdateTime = GameServer.Player.Now() - 3 * 300 - 10;
        // Opening the pack only serves as a request whose answer carries the new info.
        App.Inventory.BackpackManager.Instance.OpenPack();
        GameRun.Frames(() => PlayerManager.Ins.theMe.sta == 103);
        // Ten periods would give 129, but the cap holds it at 120.
        p.Sta = 119; p.StaUpdateTime = GameServer.Player.Now() - 10 * 300;
        App.Inventory.BackpackManager.Instance.OpenPack();
        GameRun.Frames(() => PlayerManager.Ins.theMe.sta == 120);
        // At the cap, the update time is moved to now, within a second.
        Assert.True(p.StaUpdateTime >= GameServer.Player.Now() - 1);
    }

    // music off from the settings kept in the saved settings; the coupon button shown as the server's is_open_coupon; account info logs out
    [Fact]
    public void SoundTurnedOffIsKeptAndAccountInfoLogsOut()
    {
        if (GameRun.Isolate()) return;
        NewRole();
        Assert.Null(GameObject.Find("SoundBGButton"));
        GameRun.Tap("Setting");
        // The close-button is missing while music is on, so this waits for the panel in that
        // state.
        GameRun.Frames(() => GameObject.Find("SoundBGCloseButton") == null);
        Assert.True(GameObject.Find("ActiveCodeButton").activeSelf);
        Assert.Null(GameObject.Find("BBSButton"));
        GameRun.Tap("SoundBGButton");
        Assert.False(SoundMag.Ins.GetBGInfo());
        // The setting must reach the saved file, not only memory.
        Assert.Contains("SoundBGOff\t1", System.IO.File.ReadAllText(Application.persistentDataPath + "/PlayerPrefs.txt"));
        Assert.NotNull(GameObject.Find("SoundBGCloseButton"));
        GameRun.Tap("Setting");                                      // a second Setting closes it (as ComeHomeBt does)
        Assert.Null(GameObject.Find("SettingPanel"));
        GameRun.Tap("Setting");
        GameRun.Tap("AvatarInfoButton");
        GameRun.Frames(() => LoginTests.Current is LoginState || LoginTests.Current is Attributes.PlatformLoginState);
        Assert.Empty(PlayerLoop.Errors);
    }

    // the player info panel shows the role's values, its detail panel opens
    [Fact]
    public void PlayerInfoShowsTheRolesValues()
    {
        if (GameRun.Isolate()) return;
        NewRole();
        GameRun.Tap("Menu/MyAvatar");
        var me = PlayerManager.Ins.theMe;
        string screen = Player.Screen();
        Assert.Contains("\"Lv." + me.lvl + "\"", screen);
        Assert.Contains("\"" + (int)me.prop.life + "\"", screen);
        Assert.Contains(me.nickName, screen);
        Assert.Contains("\"" + LocalizedStringsLv() + me.lvl + "\"", screen);
        Assert.Null(GameObject.Find("DetialPanel"));                // hidden until its button, wired by the panel's Start
        // The panel's Start wires the detail button one frame after it opens.
        PlayerLoop.RunFrame(Player.FrameTime);
        GameRun.Tap("DetialButton");
        Assert.True(GameObject.Find("DetialPanel").activeSelf);
        Assert.Empty(PlayerLoop.Errors);
    }

    static string LocalizedStringsLv() { return App.Inventory.LocalizedStrings.Instance.UI_DU_NeedLv; }

    // the bulletin list is shown after entering the game server; closed, it is not shown again on the same day
    [Fact]
    public void BulletinShownOnceADay()
    {
        if (GameRun.Isolate()) return;
        string email = LoginTests.NewEmail();
        Player.Boot();
        RoleTests.ToRoleScreen(email);
        // The bulletin appears after the game server is entered, before the role is made.
        GameRun.Frames(() => Player.Screen().Contains("\"公告\""));
        GameRun.Tap("QuitBt");
        Assert.Null(GameObject.Find("Bulletin"));
        GameRun.Tap("bt_wizard");
        RoleTests.RandomName();
        GameRun.Tap("bt_commit");
        GameRun.Frames(() => LoginTests.Current is Attributes.MainMenuState);
        GameRun.Tap("Setting");
        GameRun.Frames(() => GameObject.Find("SoundBGCloseButton") == null);
        GameRun.Tap("AvatarInfoButton");
        LoginTests.SignIn(email, "pw");
        GameRun.Frames(() => LoginTests.Current is Attributes.MainMenuState);
        // Loading must end before the checks, or the bulletin could still be on its way.
        GameRun.Frames(() => !Loading.Ins.LoadingPanel.activeSelf);
        Assert.Null(GameObject.Find("Bulletin"));
        Assert.Null(GameObject.Find("SettingPanel"));                // closed with the logout, until Setting
        Assert.Empty(PlayerLoop.Errors);
    }
    // a map of the list shows the explorer scene; one of its points leads to the dungeon screen (nothing in src builds them: made here as their prefab would)
    [Fact]
    public void AnExplorerPointOpensTheDungeonScreen()
    {
        if (GameRun.Isolate()) return;
        NewRole();
        GameObject scene = new GameObject("ExplorerScene");
        scene.AddComponent<MapExplorer>();
        GameObject point = new GameObject("ExplorerPoint");
        point.transform.parent = scene.transform;
        // The point needs MapExplorer.Ins, so the scene's component must be added first.
        point.AddComponent<btExplorerEvent>().MapExplorerLogic = MapExplorer.Ins;
        point.GetComponent<btExplorerEvent>().nClickId = 1;
        // The scene is hidden after the point is wired. Tapping the list is what leads to it.
        scene.SetActive(false);
        GameObject map = new GameObject("ExplorerMap");
        map.AddComponent<btExplorerListEvent>().MapListLogic = map.AddComponent<MapList>();
        GameRun.Tap("ExplorerMap");
        // Tapping the list alone does not open the dungeon screen.
        Assert.Null(GameObject.Find("SmallDuPrefabNormal0"));
        GameRun.Tap("ExplorerScene/ExplorerPoint");
        // The scene is hidden again once a point is tapped.
        Assert.False(scene.activeSelf);
        GameRun.Frames(() => GameObject.Find("SmallDuPrefabNormal0") != null);
        Assert.Empty(PlayerLoop.Errors);
    }
}
