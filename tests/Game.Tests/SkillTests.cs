using App.GameFlags;
using AiOrders;
using Game.Core;
using UnityEngine;
using Xunit;

// the player's skills in battle: built from the skill table at the levels and qualities the player holds
public class SkillTests
{
    // from the main menu into stage 1-1
    static xdBaseRoleLogic Fight()
    {
        GameRun.Tap("Dungeon");
        GameRun.Tap("SmallDuPrefabNormal0");
        GameRun.Tap("obj_Challenge");
        GameRun.Frames(() => xdBaseRoleLogic.mainPlayer != null && lgByUseBattleScene.inst);
        GameRun.TapBattleTip();
        return xdBaseRoleLogic.mainPlayer;
    }

    // presses the button of the player's first skill; the health its target lost by it
    static float Cast(xdSkillBase sk)
    {
        float before = 0, after = -1;
        sk.spell1EffList[0].func = (to, from, c, di) => { before = to.propIO.B(RoleProperty.rpHealth); return di; };
        sk.mRole.nXzFuncByUseSkillList.Add((r, s) => after = s.mSkillTargetLg.propIO.B(RoleProperty.rpHealth));
        Assert.Equal("", Player.Command("press BT_Skill3/Box_Skill0"));
        GameRun.Frames(() => after >= 0);
        return before - after;
    }

    [Fact]
    public void SkillCastByHandDealsItsDamageAndCoolsDown()
    {
        if (GameRun.Isolate()) return;
        GearTests.NewRole();
        xdBaseRoleLogic me = Fight();
        xdSkillBase sk = me.mSkillList[0];
        Assert.Equal(PlayerManager.Ins.theMe.list_skill[0].ID, sk.skTpl.ID);
        Assert.True(GameObject.Find("BT_Skill3").activeSelf);
        // the monsters' AI casts their skills (role_skill's 0 = one of random_skill)
        GameRun.Frames(() => BattleData.inst.RoleListInBattleScene.LiveRoleLogicList.Exists(a => a.MyLogic != me && a.MyLogic.mSkillList.Exists(s => s.mCoolDownAge > 0)));
        float dealt = Cast(sk);
        Assert.True(dealt > 0);
        Assert.Equal(sk.spell1EffList[0].alreadyHurt, dealt, 2);
        Assert.Equal(sk.skTpl.coldTime, sk.mCoolDownAge, 1);
        Player.Command("press BT_Skill3/Box_Skill0");
        Assert.Equal(-1, me.mActionSkill);
        GameRun.Frames(() => sk.mCoolDownAge <= 0 && Player.Command("press BT_Skill3/Box_Skill0") == "" && me.mActionSkill == 0);
    }

    [Fact]
    public void RaisedSkillActsWithItsNewValueInTheNextFight()
    {
        if (GameRun.Isolate()) return;
        var p = GearTests.NewRole();
        GearTests.Set(p, () => { p.Level = 3; p.Coin = 1000; });
        GameRun.Tap("Menu/Player_Skill");
        GameRun.Tap("ReinforceButton");
        GameRun.Frames(() => PlayerManager.Ins.theMe.list_skill[0].lvl == 2);
        xdSkillBase sk = Fight().mSkillList[0];
        Assert.Equal(2, sk.skTpl.lvl);
        Assert.Equal(2 + 2 * 2 + 1 * 1, sk.spell1EffList[0].Template.lvlEffectValue);
        Assert.True(Cast(sk) > 0);
        // a point spent at 23:58 and counted again at 00:02: the next one comes the refresh time after the spend
        int spent = (int)new System.DateTimeOffset(new System.DateTime(2026, 12, 17, 23, 58, 0, System.DateTimeKind.Local)).ToUnixTimeSeconds();
        Attributes.PlayerStats.Ins.sp_update_time = spent;
        FeatureFlags.Ins.WorldTime = spent + 240;
        PlayerManager.Ins.getCdTime();
        Assert.Equal(Attributes.PlayerStats.Ins.sp_reflash_time - 240, PlayerManager.Ins.nColdSkillUpTime);
    }

    [Fact]
    public void SkillPanelShowsTheCurrentAndNextValues()
    {
        if (GameRun.Isolate()) return;
        GearTests.NewRole();
        GameRun.Tap("Menu/Player_Skill");
        string screen = Player.Screen();
        Assert.Contains("造成50%", screen);
        Assert.Contains("加5点", screen);                       // now: 2 + 2 * level 1 + 1 * quality 1
        Assert.Contains("\n7\"", screen);                       // next level
        Assert.Contains("\n6\"", screen);                       // next quality
    }
}
