using App.Babies;
using App.GameFlags;
using AiOrders;
using System.Collections.Generic;
using Game.Core;
using BattleModel;
using UnityEngine;
using Xunit;

// fighting a stage in the battle scene: waves, auto fight, win or loss, the result dialog
public class BattleTests
{
    // a new role at the main menu challenges stage 1-1 from the dungeon map, which loads the battle scene
    static MainRole Start(int mapId)
    {
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        GameRun.Frames(() => Attributes.DataLoader.Ins.is_init);
        GameRun.Tap("Dungeon");
        GameRun.Tap("SmallDuPrefabNormal0");
        GameRun.Frames(() => Player.Screen().Contains("NameLabel \"幽暗森林(1-1)\""));
        GameRun.Tap("obj_Challenge");
        // Waits on the map ID as well as the scene, so only the battle scene for mapId ends the
        // wait.
        GameRun.Frames(() => lgByUseBattleScene.inst && lgByUseBattleScene.inst.thisMapInfo.ID == mapId);
        GameRun.TapBattleTip();
        return PlayerManager.Ins.theMe;
    }

    static string Result()
    {
        GameObject result = GameObject.Find("roleInfoGui/Panel_GameResult");
        return result == null ? null : result.GetComponent<xd_ui_newGameWin>().labTitle.text;
    }

    [Fact]
    public void AutoFightClearsTheWavesWinsAndShowsTheRewards()
    {
        if (GameRun.Isolate()) return;
        MainRole me = Start(101);
        // Read before the fight so the reward checks as a difference: coin + 300.
        int coin = me.coin;
        GameRun.Frames(() => BattleData.inst.i_MonsterNum == 3);
        Assert.Contains("Label \"1/1\"", Player.Screen());
        Assert.Null(GameObject.Find("Menu/Dungeon"));               // the menu hidden in the fight
        GameRun.Frames(() => Result() != null, 120);
        Assert.Equal("胜利", Result());
        Assert.Equal(3, BattleData.inst.RoleListInBattleScene.DeathRoleLogicList.Count);
        Assert.Equal(coin + 300, me.coin);
        // B(101) reads 3 after this win and 0 after the time-out loss in the test below.
        Assert.Equal(3, LevelManager.Ins.B(101));
        GameRun.Tap("BT_Next");
        GameRun.Frames(() => LoginTests.Current is Attributes.MainMenuState && GameObject.Find("roleInfoGui") == null && GameObject.Find("Menu/Dungeon") != null);
        Assert.Null(GameObject.Find("BG_white(Clone)"));          // the scene's grey atlas went with it
        Assert.Contains("Label \"扫 荡\"", Player.Screen());      // the stage's panel as it now stands: three stars, the sweep not grey
        GameRun.Tap("ComeHomeBt");              // the map closed and opened again: the next stage; 1-1 again has no tip
        GameRun.Tap("Dungeon");
        // Waits for the second stage's entry so the tap below lands on the rebuilt map.
        GameRun.Frames(() => GameObject.Find("SmallDuPrefabNormal1") != null);
        GameRun.Tap("SmallDuPrefabNormal0");
        GameRun.Tap("obj_Challenge");
        GameRun.Frames(() => lgByUseBattleScene.inst && BattleData.inst.i_MonsterNum == 3);
        Assert.False(lgByUseBattleScene.inst.paused);
    }

    // the stage's time runs out: lost, nothing sent to the server
    [Fact]
    public void TimeOutLosesAndGivesNothing()
    {
        if (GameRun.Isolate()) return;
        MainRole me = Start(101);
        int coin = me.coin;
        GameRun.Frames(() => BattleData.inst.i_MonsterNum == 3);
        // One call with 180 runs the stage's timer out; no frames are spent waiting for it.
        lgTimerMag.Instance.UpdataTimerList(180);
        GameRun.Frames(() => Result() != null);
        Assert.Equal("失败: 时间到", Result());
        // One more frame passes so a late coin change would show in the check below.
        GameRun.Frames(() => true);
        Assert.Equal(coin, me.coin);
        Assert.Equal(0, LevelManager.Ins.B(101));
    }

    // the player's side all down: a revive for diamonds (the day's count once more), then one the role lacks the diamonds
    // for: its button greyed, the fight lost
    [Fact]
    public void PlayersSideDownReviveRefusedWithoutDiamondsLoses()
    {
        if (GameRun.Isolate()) return;
        MainRole me = Start(101);
        GameRun.Frames(() => xdBaseRoleLogic.mainPlayer != null);
        // One hit of 99999 real damage downs the role, which the wait for the revive panel relies
        // on.
        fennoTo.xdDamageInfo kill = new fennoTo.xdDamageInfo(99999, DamageType.real, DamageCategory.skill);
        xdBaseRoleLogic.mainPlayer.notifyHitMe(kill, null, false, 0, null);
        GameRun.Frames(() => GameObject.Find("roleInfoGui/Panel_Reborn_New") != null);
        GameRun.Tap("1BT_RebornY");
        GameRun.Frames(() => !xdBaseRoleLogic.mainPlayer.isRoleDead() && GameObject.Find("roleInfoGui/Panel_Reborn_New") == null);
        Assert.Equal(1, FeatureFlags.Ins.revive);
        // Zeroes the diamonds on the server's record and the role's copy alike, so neither side
        // can pay the 40.
        GameRun.Server.Players.Get(me.world_id.ToString()).Diamond = me.diamond = 0;
        xdBaseRoleLogic.mainPlayer.notifyHitMe(kill, null, false, 0, null);
        GameRun.Frames(() => GameObject.Find("roleInfoGui/Panel_Reborn_New") != null);
        Assert.StartsWith("no tap", Player.Command("tap 1BT_RebornY"));    // greyed: 40 diamonds needed
        GameRun.Tap("2BT_Cancel");
        GameRun.Frames(() => Result() != null);
        Assert.Equal("失败", Result());
        Assert.True(xdBaseRoleLogic.mainPlayer.isRoleDead());
        // Still 0: the refused revive charged nothing.
        Assert.Equal(0, GameRun.Server.Players.Get(me.world_id.ToString()).Diamond);
    }

    // a hit takes from the health what the armour formula leaves: defence and the level scale the attack down
    [Fact]
    public void DamageIsScaledByDefenceAndResistance()
    {
        if (GameRun.Isolate()) return;
        // CalcDamage(100, 50, 0, 1) is about 69.605 and CalcDamage(100, 0, 50, 1) about 143.668,
        // compared to three decimal places.
        Assert.Equal(100f * 114.5f / 164.5f, Battle2.RoleCombat.CalcDamage(100, 50, 0, 1), 3);
        Assert.Equal(100f * 164.5f / 114.5f, Battle2.RoleCombat.CalcDamage(100, 0, 50, 1), 3);
        // A resistance of 500 halves 100 to 50.
        Assert.Equal(50f, Battle2.RoleCombat.ScaleByResistance(100, 500), 3);
        // An attack of 1 against 1000 still gives 1.
        Assert.Equal(1f, Battle2.RoleCombat.CalcDamage(1, 1000, 0, 1));
        Start(101);
        GameRun.Frames(() => xdBaseRoleLogic.mainPlayer != null);
        xdBaseRoleLogic me = xdBaseRoleLogic.mainPlayer;
        float hp = me.propIO.B(RoleProperty.rpHealth);
        me.notifyHitMe(new fennoTo.xdDamageInfo(40, DamageType.normal, DamageCategory.physical), null, false, 0, null);
        Assert.Equal(hp - 40, me.propIO.B(RoleProperty.rpHealth));
    }

    // a skill button starts its skill and cools down; pressed again while cooling it is refused
    [Fact]
    public void SkillRefusedWhileCoolingDown()
    {
        if (GameRun.Isolate()) return;
        Start(101);
        GameRun.Frames(() => xdBaseRoleLogic.mainPlayer != null);
        xdBaseRoleLogic me = xdBaseRoleLogic.mainPlayer;
        xdSkillBase sk = me.gameObject.AddComponent<xdSkillBase>();
        sk.skillCoolDownTime = 5;
        // At index 0, so the button given skillIdx 0 below drives this skill.
        me.mSkillList.Insert(0, sk);
        GameObject btnObj = GameObject.Find("roleInfoGui").transform.Find("BT_Skill0").gameObject;
        btnObj.SetActive(true);
        xd_ui_skillBtn btn = xd_ui_skillBtn.getLogic(btnObj);
        btn.skillIdx = 0;
        btn.initSkillBtn();
        btn.OnPress(true);
        btn.OnPress(false);
        // After press and release the skill at 0 is the role's action and its cool-down age equals
        // the 5 set above.
        Assert.Equal(0, me.mActionSkill);
        Assert.Equal(5f, sk.mCoolDownAge);
        // Stops the action first, so the -1 below comes from the cool-down and not from the skill
        // still running.
        me.setActionStop();
        btn.OnPress(true);
        Assert.Equal(-1, me.mActionSkill);
    }

    // scene events (EveInfoList): at once a tip pauses the fight, and starts event 2; tapped away, the player goes for the
    // monster it names; that monster's death (event 2's check) wins the stage with the other monsters still up
    [Fact]
    public void SceneEventsFireWhenTheirChecksHold()
    {
        if (GameRun.Isolate()) return;
        Start(101);
        lgRoleAIMag monster = null;
        GameRun.Frames(() => (monster = BattleData.inst.RoleListInBattleScene.LiveRoleLogicList.Find(ai => ai.thisRoleCampState != RelationKind.alliance)) != null);
        // Id 7 ties this monster to the 7 in event 1's "20,7" and event 2's "12,7".
        monster.InBSId = 7;
        lgByUseBattleScene.inst.SetBSEveData(new List<BattleSceneEvent> {
            new BattleSceneEvent { id = 1, check = "4,0", dosome = "20,7;1,2" }, new BattleSceneEvent { id = 2, check = "12,7", dosome = "10" } });
        lgByUseBattleScene.inst.AddBSEve(new List<int> { 1 });
        GameRun.Frames(() => lgByUseBattleScene.inst.paused);
        // Read once paused; ten frames later it must not have moved.
        float time = lgTimerMag.Instance.GetTimerBaseTime();
        int frames = 0;
        GameRun.Frames(() => ++frames == 10);
        Assert.Equal(time, lgTimerMag.Instance.GetTimerBaseTime());
        GameObject.Find("Battle1").AddComponent<xd_ui_trainingPause_event>();
        GameRun.Tap("Battle1");
        Assert.False(lgByUseBattleScene.inst.paused);
        Assert.Equal(monster.MyLogic, xdBaseRoleLogic.mainPlayer.attackTarget);
        monster.MyLogic.notifyHitMe(new fennoTo.xdDamageInfo(99999, DamageType.real, DamageCategory.skill), null, false, 0, null);
        GameRun.Frames(() => Result() != null);
        Assert.Equal("胜利", Result());
        // Only the targeted monster died, yet the stage was won.
        Assert.Single(BattleData.inst.RoleListInBattleScene.DeathRoleLogicList);
    }
}
