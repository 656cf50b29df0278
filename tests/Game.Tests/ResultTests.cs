using App.Babies;
using App.GameFlags;
using App.Inventory;
using BattleModel;
using UnityEngine;
using Xunit;

// J10 the result of a won stage (Map.over), J11 sweeping a three-star stage
public class ResultTests
{
    // a new role, level raised on the server to open sweeping, at the main menu
    static MainRole NewRole(int level)
    {
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        GameRun.Server.Players.Get(PlayerManager.Ins.theMe.world_id.ToString()).Level = level;
        GameRun.Frames(() => BackpackManager.Instance.is_init);   // its answer brings the ore held
        return PlayerManager.Ins.theMe;
    }

    // starts the stage as the game does and sends the scene's Map.over after a fight of the given seconds
    static void Win(BattleInfo map, int seconds)
    {
        RequestApi.StartMap(map, "0", 0);
        RequestApi.FinishMapFight(map, map.ID, seconds, 5, 0);
        GameRun.Frames(() => LevelManager.Ins.dic_star.ContainsKey(map.ID));
    }

    [Fact]
    public void WonStageGivesExpCoinsItemsStarsAndOpensTheNext()
    {
        if (GameRun.Isolate()) return;
        MainRole me = NewRole(1);
        int coin = me.coin, ore = me.GetResourceValue(5000);
        Win(BattleMapDb.Ins.A(101), 60);
        Assert.Equal(coin + 300, me.coin);
        Assert.Equal(60, me.exp);
        Assert.Equal(ore + 1, me.GetResourceValue(5000));
        Assert.Equal(3, LevelManager.Ins.B(101));
        Assert.Equal(1, LevelManager.Ins.curNormalLevelID);
        Win(BattleMapDb.Ins.A(102), 150);               // slower: two stars; the exp passes level 1's 100
        Assert.Equal(2, LevelManager.Ins.B(102));
        Assert.Equal(2, me.lvl);
        Assert.Equal(20, me.exp);
        Assert.Equal(2, LevelManager.Ins.curNormalLevelID);
        Assert.Empty(PlayerLoop.Errors);
    }
}
