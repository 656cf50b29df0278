using App.GameFlags;
using Attributes;
using UnityEngine;
using Xunit;

// J7 the tutorial
public class TutorialTests
{
    static GameObject Box { get { return NoticeMsg.Ins.TrainingMag.lgTrainingUIRootCS.FullScreenBox; } }

    // a new role enters its first fight's tutorial, its step saved (the placeholder's step list is empty: it ends there)
    [Fact]
    public void NewRoleEntersItsTutorialAndItsStepIsSaved()
    {
        if (GameRun.Isolate()) return;
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        Assert.Equal("1", PlayerManager.Ins.theMe.guide_step);
        GameRun.Frames(() => GameRun.Server.Players.Get(PlayerManager.Ins.AccInfo.player_id).Guide == "1");
        Assert.False(Box.activeSelf);              // lgTrainingMag.CB_EndTrain: the tutorial reached its end
        Assert.Empty(PlayerLoop.Errors);
    }

    // logged in again, a role whose tutorial is done goes straight to the menu
    [Fact]
    public void DoneTutorialIsNotShownAgain()
    {
        if (GameRun.Isolate()) return;
        string email = LoginTests.NewEmail();
        Player.Boot();
        RoleTests.CreateRole(email);
        GameRun.Frames(() => GameRun.Server.Players.Get(PlayerManager.Ins.AccInfo.player_id).Guide == "1");
        GameRun.Server.Players.Get(PlayerManager.Ins.AccInfo.player_id).Guide = "2";
        GameRun.Tap("Setting");
        GameRun.Frames(() => GameObject.Find("SoundBGCloseButton") == null);
        GameRun.Tap("AvatarInfoButton");
        LoginTests.SignIn(email, "pw");
        GameRun.Frames(() => LoginTests.Current is MainMenuState);
        Assert.Equal("2", PlayerManager.Ins.theMe.guide_step);
        Assert.Empty(PlayerLoop.Errors);
    }
}
