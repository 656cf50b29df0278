using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using App.GameFlags;
using App.Inventory;
using Equipment;
using UnityEngine;
using Xunit;

// J25 player skills, J27 equipment, J28 artifacts and heraldry, J29 backpack
public class GearTests
{
    // a new role at the main menu with its first stock; its player on the server stand-in
    static GameServer.Player NewRole()
    {
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        GameRun.Frames(() => BackpackManager.Instance.is_init && PlayerManager.Ins.theMe.GetItem(5000) > 0);
        return GameRun.Server.Players.All().Single(x => x.Name == PlayerManager.Ins.theMe.NickName);
    }

    // what the next login's Player.init answers
    static JsonElement Login(GameServer.Player p)
    {
        string pack = "[{\"RequestId\":1,\"Module\":\"Player\",\"Action\":\"init\",\"Param\":\"\"}]";
        return JsonSerializer.SerializeToElement(GameRun.Server.Requests.Unpack(p, pack)).GetProperty("d")[0].GetProperty("res");
    }

    // the server changes the player between requests: its info reaches the client with the next answer (here package.init's)
    static void Set(GameServer.Player p, System.Action change)
    {
        change();
        p.Push("info", p.Info());
        BackpackManager.Instance.OpenPack();
        GameRun.Frames(() => PlayerManager.Ins.theMe.coin == p.Coin && PlayerManager.Ins.theMe.lvl == p.Level && PlayerManager.Ins.theMe.diamond == p.Diamond);
    }

    static void Notice(string text) { GameRun.Frames(() => Player.Screen().Contains(text)); }

    [Fact]
    public void RaisedSkillKeepsItsLevelAndSpendsCoinAndASkillPoint()
    {
        if (GameRun.Isolate()) return;
        var p = NewRole();
Set(p, () => { p.Level = 3; p.Coin = 1000; });
        GameRun.Tap("Menu/Player_Skill");
        Assert.Contains("skill_1", Player.Screen());
        GameRun.Tap("ReinforceButton");
        GameRun.Frames(() => p.Coin == 900 && Player.Screen().Contains("\"Lv.2 +1\""));
        Assert.Equal(2, PlayerManager.Ins.theMe.list_skill[0].lvl);
        Assert.Equal(9, p.Sp);
        GameRun.Frames(() => PlayerManager.Ins.theMe.coin == 900 && Player.Screen().Contains("\"9/10\""));
        Assert.Equal(2, Login(p).GetProperty("data").GetProperty("skill").GetProperty("1").GetProperty("level").GetInt32());
    }

    [Fact]
    public void SkillRefusedForLevelCoinOrSkillPointsGoesBack()
    {
        if (GameRun.Isolate()) return;
        var p = NewRole();
        GameRun.Tap("Menu/Player_Skill");
        GameRun.Tap("ReinforceButton");
        Notice("等级不足");
        Set(p, () => p.Level = 5);
        GameRun.Tap("ReinforceButton");
        Notice("金币不足");
        Set(p, () => { p.Coin = 1000; p.Sp = 0; p.SpUpdateTime = GameServer.Player.Now(); });
        GameRun.Tap("ReinforceButton");
        Notice("技能点不足");
        Assert.Equal(1, PlayerManager.Ins.theMe.list_skill[0].lvl);
        Assert.Contains("\"Lv.1 +1\"", Player.Screen());
        Assert.Equal(1000, p.Coin);
    }

    [Fact]
    public void ItemUsedAndItemSoldFromTheBackpack()
    {
        if (GameRun.Isolate()) return;
        var p = NewRole();
        GameRun.Tap("Menu/Player_Inventory");
        Assert.Contains("\"小经验卡\"", Player.Screen());
        GameRun.Tap("ItemButton");        // the first item: a small experience card, 100 exp
        Notice("获得100经验");
        GameRun.Frames(() => PlayerManager.Ins.theMe.lvl == 2);
        Assert.Equal(4, BackpackManager.Instance.GetCountByUuid(1040));
        GameRun.Tap("SellIvt");            // sells one of the chosen item for its price
        Notice("出售获得100金币");
        Assert.Equal(3, p.Stock[1040]);
        Assert.Equal(100, p.Coin);
        Assert.Contains(Login(p).GetProperty("data").GetProperty("item").EnumerateArray(),
            i => i.GetProperty("id").GetInt32() == 1040 && i.GetProperty("quantity").GetInt32() == 3);
    }

    [Fact]
    public void SellingMoreThanHeldIsRefusedAndAFullBackpackIsExtended()
    {
        if (GameRun.Isolate()) return;
        var p = NewRole();
        PlayerManager.Ins.theMe.sellItem(1041, 3);
        Notice("道具数量不足");
        Assert.Equal(2, p.Stock[1041]);
        BackpackManager.Instance.ExpandPackCells(5);
        Notice("钻石不足，无法扩充背包");
        Set(p, () => p.Diamond = 100);
        BackpackManager.Instance.ExpandPackCells(5);
        GameRun.Frames(() => BackpackManager.Instance.curCellCount == 55);
        Assert.Equal(50, p.Diamond);
        Assert.Equal(55, p.Cells);
    }
}
