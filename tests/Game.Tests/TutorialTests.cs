using App.GameFlags;
using Attributes;
using UnityEngine;
using Xunit;

// the tutorial
public class TutorialTests
{
    static GameObject Box { get { return NoticeMsg.Ins.TrainingMag.lgTrainingUIRootCS.FullScreenBox; } }

    // a new role enters its tutorial, its step saved (the placeholder's step list is empty: it ends there), then its first fight's tip
    [Fact]
    public void NewRoleEntersItsTutorialAndItsStepIsSaved()
    {
        if (GameRun.Isolate()) return;
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        Assert.Equal("1", PlayerManager.Ins.theMe.guide_step);
        // Waits until the step reaches the server, not just the local copy checked above.
        GameRun.Frames(() => GameRun.Server.Players.Get(PlayerManager.Ins.AccInfo.player_id).Guide == "1");
        Assert.False(Box.activeSelf);              // lgTrainingMag.CB_EndTrain: the tutorial reached its end
        GameRun.Tap("Dungeon");                    // its first fight, stage 1-1: paused at the battle's tip until it is tapped
        Assert.False(NoticeMsg.Ins.TrainingMag.gameObject.activeSelf);     // the ended tutorial is not shown again
        GameRun.Tap("SmallDuPrefabNormal0");
        GameRun.Tap("obj_Challenge");
        GameRun.Frames(() => GameObject.Find("Battle1") != null);
        Assert.True(lgByUseBattleScene.inst.paused);
        GameRun.Tap("Battle1");
        Assert.False(lgByUseBattleScene.inst.paused);
        Assert.Null(GameObject.Find("Battle1"));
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
        // The step changes on the server only, so the guide_step of 2 asserted after signing in
        // again can only have come from the server.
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
