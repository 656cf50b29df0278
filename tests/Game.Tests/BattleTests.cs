using App.Babies;
using App.GameFlags;
using AiOrders;
using BattleModel;
using UnityEngine;
using Xunit;

// J10 fighting a stage in the battle scene: waves, auto fight, win or loss, the result dialog
public class BattleTests
{
    // a new role at the main menu starts the stage as the stage info screen does (Map/start, then the fight state)
    static MainRole Start(int mapId)
    {
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        BattleInfo map = BattleMapDb.Ins.A(mapId);
        RequestApi.StartMap(map, "0", 0);
        PlayerManager.Ins.mainState.TryChangeState("fightState");
        GameObject logic = GameObject.Find("MainGameLogic");
        logic.SendMessage("SetDuType", 1);
        logic.SendMessage("loadBattleScene", map);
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
        int coin = me.coin;
        GameRun.Frames(() => BattleData.inst.i_MonsterNum == 3);
        GameRun.Frames(() => Result() != null, 120);
        Assert.Equal("胜利", Result());
        Assert.Equal(3, BattleData.inst.RoleListInBattleScene.DeathRoleLogicList.Count);
        Assert.Equal(coin + 300, me.coin);
        Assert.Equal(3, LevelManager.Ins.B(101));
        GameRun.Tap("BT_Next");
        GameRun.Frames(() => LoginTests.Current is Attributes.MainMenuState && GameObject.Find("roleInfoGui") == null);
        Assert.Empty(PlayerLoop.Errors);
    }
}
