using App.Babies;
using App.GameFlags;
using Attributes;
using UnityEngine;
using Xunit;

// create a role
public class RoleTests
{
    // a new account at the role screen
    public static void ToRoleScreen(string email)
    {
        LoginTests.SignIn(email, "pw");
        // server_1 is tapped only once the server list shows its status.
        GameRun.Frames(() => Player.Screen().Contains("\"正常\""));
        GameRun.Tap("server_1");
        GameRun.Frames(() => LoginTests.Current is AvatarSelectState);
    }

    // a new account's wizard with a random name, at the main menu
    public static void CreateRole(string email)
    {
        ToRoleScreen(email);
        GameRun.Tap("bt_wizard");
        RandomName();
        GameRun.Tap("bt_commit");
        // The bulletin must exist before its QuitBt is tapped below.
        GameRun.Frames(() => LoginTests.Current is MainMenuState && GameObject.Find("bulletinOnePrab(Clone)") != null);
        GameRun.Tap("Bulletin/QuitBt");     // the day's bulletins, shown on entering the game server once the server sends them
    }

    // a random name, drawn again while taken by a role of another test on the shared server
    public static void RandomName()
    {
        // Drawn at least once, so the field never keeps the name it held before.
        do GameRun.Tap("bt_random_name");
        while (GameRun.Server.Players.NameTaken(selRolePack.Ins.avatar_name.text));
    }

    static void Refused(string name, string notice)
    {
        // An empty answer means the text was typed into avatar_name.
        Assert.Equal("", Player.Command("type avatar_name " + name));
        GameRun.Tap("bt_commit");
        GameRun.Frames(() => Player.Screen().Contains(notice));
        // A refused name keeps the role screen.
        Assert.IsType<AvatarSelectState>(LoginTests.Current);
    }

    [Fact]
    public void WizardWithARandomNameEntersTheGame()
    {
        if (GameRun.Isolate()) return;
        Player.Boot();
        ToRoleScreen(LoginTests.NewEmail());
        GameRun.Tap("bt_wizard");
        Assert.Contains("\"法师\"", Player.Screen());
        RandomName();
        string name = selRolePack.Ins.avatar_name.text;
        // 6 is also the limit the seven-character name below breaks.
        Assert.InRange(name.Length, 2, 6);
        GameRun.Tap("bt_commit");
        GameRun.Frames(() => LoginTests.Current is MainMenuState);
        Assert.Equal(name, PlayerManager.Ins.theMe.NickName);
        Assert.Equal(JobKind.JI_wizard, PlayerManager.Ins.theMe.job);
    }

    [Fact]
    public void TooLongOrBannedNamesAreRefused()
    {
        if (GameRun.Isolate()) return;
        Player.Boot();
        ToRoleScreen(LoginTests.NewEmail());
        // Seven characters, one over the limit.
        Refused("一二三四五六七", "角色名不能超过6个字");
        // Within the length, refused for the banned word.
        Refused("我是GM", "角色名不合法");
    }

    [Fact]
    public void TakenNameIsRefusedByTheServer()
    {
        if (GameRun.Isolate()) return;
        // A prefix and 5 hex characters, 6 in all: within the limit and new on each run.
        string name = "名" + System.Guid.NewGuid().ToString("N").Substring(0, 5);
        var other = GameRun.Server.Players.ForAccount(-1);
        other.Role = 1; other.Quality = 1;     // a role has a quality (the arena's ranking shows it)
        other.Name = name;
        Player.Boot();
        ToRoleScreen(LoginTests.NewEmail());
        Refused(name, "角色名已被使用");
    }
}
