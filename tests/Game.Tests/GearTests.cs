using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using App.GameFlags;
using App.Inventory;
using Equipment;
using UnityEngine;
using Xunit;

// player skills, equipment, artifacts and heraldry, backpack
public class GearTests
{
    // a new role at the main menu with its first stock; its player on the server stand-in
    internal static GameServer.Player NewRole()
    {
        // Boots the client and creates a role for a new email, so no two tests share a server
        // player.
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        // The role is ready only once the backpack has loaded and item 5000 shows a positive
        // count.
        GameRun.Frames(() => BackpackManager.Instance.is_init && PlayerManager.Ins.theMe.GetItem(5000) > 0);
        // The server's player is found by the client's nickname; Single throws if no player, or
        // more than one, has that name.
        return GameRun.Server.Players.All().Single(x => x.Name == PlayerManager.Ins.theMe.NickName);
    }

    // what the next login's Player.init answers
    static JsonElement Login(GameServer.Player p)
    {
        // A pack of one request, module Player, action init, with an empty Param.
        string pack = "[{\"RequestId\":1,\"Module\":\"Player\",\"Action\":\"init\",\"Param\":\"\"}]";
        // Unpack answers the pack for p directly on the server, without the client; the "res" of
        // the answer's first "d" entry is what a login would receive.
        return JsonSerializer.SerializeToElement(GameRun.Server.Requests.Unpack(p, pack)).GetProperty("d")[0].GetProperty("res");
    }

    // the server changes the player between requests: its info reaches the client with the next answer (here package.init's)
    internal static void Set(GameServer.Player p, System.Action change)
    {
        // The server record changes first, then its info is pushed, so the answer to the OpenPack
        // request carries the new values.
        change();
        p.Push("info", p.Info());
        BackpackManager.Instance.OpenPack();
        // Only coin, level and diamond are compared, so a change to other fields is not waited for
        // here.
        GameRun.Frames(() => PlayerManager.Ins.theMe.coin == p.Coin && PlayerManager.Ins.theMe.lvl == p.Level && PlayerManager.Ins.theMe.diamond == p.Diamond);
    }

    /// <summary>
    /// Waits up to GameRun.Frames' default of 20 seconds for the text to appear anywhere in the
    /// screen dump.
    /// </summary>
    static void Notice(string text) { GameRun.Frames(() => Player.Screen().Contains(text)); }

    [Fact]
    public void RaisedSkillKeepsItsLevelAndSpendsCoinAndASkillPoint()
    {
        // In the outer run, Isolate runs this same test in a fresh context and returns true; only
        // that inner run goes on past this line.
        if (GameRun.Isolate()) return;
        var p = NewRole();
        Set(p, () => { p.Level = 3; p.Coin = 1000; });
        GameRun.Tap("Menu/Player_Skill");
        Assert.Contains("skill_1", Player.Screen());
        GameRun.Tap("ReinforceButton");
        // One raise costs 100 coin: 1000 − 100 = 900 on the server, and the label moves to Lv.2.
        GameRun.Frames(() => p.Coin == 900 && Player.Screen().Contains("\"Lv.2 +1\""));
        Assert.Equal(2, PlayerManager.Ins.theMe.list_skill[0].lvl);
        // One skill point is spent, leaving 9; the screen shows this as 9/10.
        Assert.Equal(9, p.Sp);
        GameRun.Frames(() => PlayerManager.Ins.theMe.coin == 900 && Player.Screen().Contains("\"9/10\""));
        // The raised level is kept on the server: the next login reports level 2 for skill "1".
        Assert.Equal(2, Login(p).GetProperty("data").GetProperty("skill").GetProperty("1").GetProperty("level").GetInt32());
    }

    [Fact]
    public void SkillRefusedForLevelCoinOrSkillPointsGoesBack()
    {
        if (GameRun.Isolate()) return;
        var p = NewRole();
        GameRun.Tap("Menu/Player_Skill");
        // The new role's level is too low for the first raise.
        GameRun.Tap("ReinforceButton");
        Notice("等级不足");
        Set(p, () => { p.Level = 5; p.Coin = 0; });
        GameRun.Tap("ReinforceButton");
        Notice("金币不足");
        // Coin and level now suffice, so only the skill points are left to refuse the raise; Sp is
        // 0 and SpUpdateTime is set to the server's current time.
        Set(p, () => { p.Coin = 1000; p.Sp = 0; p.SpUpdateTime = GameServer.Player.Now(); });
        GameRun.Tap("ReinforceButton");
        Notice("技能点不足");
        // None of the three refusals changed the skill's level or the player's coin.
        Assert.Equal(1, PlayerManager.Ins.theMe.list_skill[0].lvl);
        Assert.Contains("\"Lv.1 +1\"", Player.Screen());
        Assert.Equal(1000, p.Coin);
    }

    [Fact]
    public void ItemUsedAndItemSoldFromTheBackpack()
    {
        if (GameRun.Isolate()) return;
        var p = NewRole();
        // With coin at 0, the balance afterwards is exactly what the items give.
        Set(p, () => p.Coin = 0);
        GameRun.Tap("Menu/Player_Inventory");
        Assert.Contains("\"金币袋\"", Player.Screen());
        GameRun.Tap("ItemButton");        // the first item, the coin bag: 1000 coin, then the small experience card
        Notice("获得1000金币");
        GameRun.Frames(() => !Player.Screen().Contains("\"金币袋\""));   // the bag used up: the card is first
        GameRun.Tap("ItemButton");
        Notice("获得100经验");
        // The card's 100 experience takes the role to level 2, and the bag's 1000 coin is the
        // whole balance.
        GameRun.Frames(() => PlayerManager.Ins.theMe.lvl == 2 && PlayerManager.Ins.theMe.coin == 1000);
        Assert.Null(BackpackManager.Instance.FindItemByUuid(1040));
        Assert.DoesNotContain("\"小经验卡\"", Player.Screen());
        // chosen is whatever item the inventory screen now has selected; held is the server's
        // stock of that item before the sale.
        int chosen = UIInventoryMag.Ins.GetComponent<lgInventoryMag>().NowChooseIvtId, held = p.Stock[chosen];
        int price = ItemCatalog.Instance.GetItem(chosen).price;
        GameRun.Tap("SellIvt");            // sells one of the chosen item for its price
        Notice("出售获得" + price + "金币");
        Assert.Equal(held - 1, p.Stock[chosen]);
        // The balance is 1000 from the bag plus one item's price.
        Assert.Equal(1000 + price, p.Coin);
        Assert.Contains(Login(p).GetProperty("data").GetProperty("item").EnumerateArray(),
            i => i.GetProperty("id").GetInt32() == chosen && i.GetProperty("quantity").GetInt32() == held - 1);
        GameRun.Tap("UiIvtListItem_prab(Clone)#7");   // the white ore, a resource: sold for its price too
        Assert.Equal(5000, UIInventoryMag.Ins.GetComponent<lgInventoryMag>().NowChooseIvtId);
        GameRun.Tap("SellIvt");
        // Worked example: the ore stock goes from 20 to 19, and the coin goes from 1000 + price to
        // 1100 + price, so the ore sells for 100.
        GameRun.Frames(() => p.Stock[5000] == 19 && p.Coin == 1100 + price);
        GameRun.Tap("ItemButton#5");      // the event gift: the toast names its coin and diamonds
        Notice("获得金币x5000,钻石x50");
    }

    [Fact]
    public void SellingMoreThanHeldIsRefusedAndAFullBackpackIsExtended()
    {
        if (GameRun.Isolate()) return;
        var p = NewRole();
        Set(p, () => p.Diamond = 0);
        // Calls the client's sell directly, for 3 of an item held twice; the stock stays at 2.
        PlayerManager.Ins.theMe.sellItem(1041, 3);
        Notice("道具数量不足");
        Assert.Equal(2, p.Stock[1041]);
        GameRun.Tap("Menu/Player_Inventory");
        GameRun.Tap("ExtendBag");          // a page of 20 cells: 10 cells of page 3 at 10 diamonds, 10 of page 4 at 20
        Notice("钻石不足，无法扩充背包");
        Set(p, () => p.Diamond = 400);
        GameRun.Tap("ExtendBag");
        // 400 diamonds pay 10 × 10 + 10 × 20 = 300, leaving 100, and the bag grows to 70 cells on
        // the client and on the server.
        GameRun.Frames(() => BackpackManager.Instance.curCellCount == 70);
        Assert.Equal(100, p.Diamond);
        Assert.Equal(70, p.Cells);
    }

    /// <summary>
    /// Runs exactly n frames: with n = 2, the checks 2 == 0 and 1 == 0 each fail and run a frame,
    /// and 0 == 0 ends the loop.
    /// </summary>
    static void Frames(int n) { GameRun.Frames(() => n-- == 0); }

    /// <summary>
    /// Sends a raw command line (drag, press, tap); an empty answer means it was carried out.
    /// </summary>
    static void Do(string line) { Assert.Equal("", Player.Command(line)); }

    // the artifact screen, its list entries started
    static void OpenHeraldry()
    {
        GameRun.Tap("Menu/Player_Heraldry");
        Frames(2);
    }

    [Fact]
    public void ArtifactEquippedLevelledComposedAndMelted()
    {
        if (GameRun.Isolate()) return;
        var p = NewRole();           // artifacts 1-3: 圣剑 (part 1), 4: 圣盾 (part 2)
        Set(p, () => p.Coin = 1000);
        OpenHeraldry();
        Do("drag equip_1/Item0 Slot1/BT_Item0");
        // Slots is zero-based: Slots[0] is slot 1, which now holds artifact uuid "1".
        GameRun.Frames(() => p.Slots[0] == "1");
        Assert.Single(HeraldryEquipManager.Instance.GetEquippedItems());
        GameRun.Tap("EquipUpgradeButton");
        Notice("圣器升级成功");
        Assert.Equal(2, HeraldryEquipManager.Instance.GetEquipAtSlot(1).lvl);
        Assert.Contains("Slot1 \"圣剑 +2\"", Player.Screen());
        // Raising the artifact to level 2 cost 500 of the 1000 coin and one white ore (20 to 19).
        Assert.Equal(500, p.Coin);
        Assert.Equal(19, p.Stock[5000]);
        Frames(2);
        Do("press equip_1/Item0");   // the second 圣剑, the third is its material
        Do("press Button7");
        // GetAllEquips counts the bag's artifacts, not the equipped ones: 3 become 2 after the
        // compose uses one as its material, then 1 after the melt, then 0.
        GameRun.Frames(() => BackpackManager.Instance.GetAllEquips().Count == 2);
        Frames(2);
        // On the server, the composed artifact uuid "2" now has id 3011.
        Assert.Equal(3011, (int)p.Hallows.Single(h => (string)h["uuid"] == "2")["id"]);
        Assert.Equal("精良圣剑", BackpackManager.Instance.FindEquipByUuid("2").dataRef.name);
        Do("press equip_2/Item0");   // 圣盾
        Do("press Button8");
        Notice("分解成功");
        Assert.Null(BackpackManager.Instance.FindEquipByUuid("4"));
        GameRun.Frames(() => GameObject.Find("equip_2") == null);         // the list refreshed
        Frames(2);
        Do("press equip_1/Item0");
        Do("press equip_1/Item0");   // its upgrade materials shown once
        // Pressing the entry twice must not add the material cells a second time: there is one
        // cell for each of the artifact's materials.
        Assert.Equal(BackpackManager.Instance.FindEquipByUuid("2").c().Count, EquipMag.Ins.Upgrade.MaterialRoot.transform.childCount);
        Do("press Button9");
        GameRun.Frames(() => BackpackManager.Instance.GetAllEquips().Count == 0);
        // Melting yields one or two of item 5020, so the test checks a range.
        Assert.InRange(p.Stock[5020], 1, 2);
        var hallow = Login(p).GetProperty("hallow");
        // The equipped artifact "1" is still in the first row entry, and it keeps its level 2 at
        // login.
        Assert.Equal("1", hallow.GetProperty("table")[0].GetProperty("row")[0].GetString());
        Assert.Equal(2, hallow.GetProperty("items").EnumerateArray().Single(h => h.GetProperty("uuid").GetString() == "1").GetProperty("level").GetInt32());
        Do("drag Slot1/BT_Item0 equip_1/Item0");      // the bag holds no artifact: its blank entry takes the last one off
        GameRun.Frames(() => p.Slots[0] == null);
    }

    [Fact]
    public void ASlotTakesOnlyTheArtifactOfItsPart()
    {
        if (GameRun.Isolate()) return;
        var p = NewRole();
        OpenHeraldry();
        Do("drag equip_4/Item0 Slot1/BT_Item0");
        // Artifact 4 belongs to part 2, so the client refuses it in slot 1 and nothing is
        // equipped.
        Notice("该位置不能装备这件圣器");
        Assert.Empty(HeraldryEquipManager.Instance.GetEquippedItems());
        var answer = JsonSerializer.SerializeToElement(GameRun.Server.Requests.Unpack(p, "[{\"RequestId\":1,\"Module\":\"hallow\",\"Action\":\"equip\",\"Param\":\"1,4\"}]"));
        // The same equip, asked of the server directly with Param "1,4", is answered with r 1, and
        // slot 1 stays empty.
        Assert.Equal(1, answer.GetProperty("d")[0].GetProperty("r").GetInt32());
        Assert.Null(p.Slots[0]);
        Do("drag equip_4/Item0 Slot2/BT_Item0");      // alone in slot 2: the next login fills the slots in row order, slot 1 it is
        GameRun.Frames(() => p.Slots[1] == "4");
        Do("press Slot2/BT_Item0");
        Do("drag Slot1/BT_Item0 equip_1/Item0");      // an empty slot carries nothing: slot 2 keeps its artifact
        // Dragging from an empty slot changes nothing on the client.
        Assert.NotNull(HeraldryEquipManager.Instance.GetEquipAtSlot(2));
        Assert.Equal("4", Login(p).GetProperty("hallow").GetProperty("table")[0].GetProperty("row")[0].GetString());
        answer = JsonSerializer.SerializeToElement(GameRun.Server.Requests.Unpack(p, "[{\"RequestId\":1,\"Module\":\"hallow\",\"Action\":\"unequip\",\"Param\":\"1,4\"}]"));
        Assert.Equal(0, answer.GetProperty("d")[0].GetProperty("r").GetInt32());   // taken off there
    }

    // the equipment screen with the role's own pieces (Equip/info) shown
    static void OpenEquipment()
    {
        // Opening before isNetEquipInit would show pieces the server has not yet sent.
        GameRun.Frames(() => PlayerManager.Ins.theMe.isNetEquipInit);
        GameRun.Tap("Menu/Player_UpLv");
        // The screen is ready once the first piece's level label shows Lv.1.
        GameRun.Frames(() => Player.Screen().Contains("EqInfo_Level \"Lv.1\""));
    }

    [Fact]
    public void EquipmentReinforcedAndUpgraded()
    {
        if (GameRun.Isolate()) return;
        var p = NewRole();
        // Level 3 lets the helmet go from level 1 to 2, since a piece's level may not pass the
        // player's level.
        Set(p, () => { p.Level = 3; p.Coin = 3000; });
        OpenEquipment();
        GameRun.Tap("Equip2");                  // the helmet: 50 coin a level
        Assert.Contains("EqInfo_Name \"[F1F1F1]头盔\"", Player.Screen());
        GameRun.Tap("ReinforceMsg");
        Notice("强化成功");
        Assert.Contains("EqInfo_Level \"Lv.2\"", Player.Screen());
        Assert.Contains("\"物防\"", Player.Screen());   // the helmet's stat row
        // Equips[part][1] is the piece's level and Equips[part][0] is its id.
        GameRun.Frames(() => p.Equips[2][1] == 2);
        // 3000 − 50 = 2950 for one level of the helmet.
        Assert.Equal(2950, p.Coin);
        GameRun.Tap("ShowUpgradeUIMsg");
        GameRun.Tap("UpgradeMsg");              // quality 2 for 5 white ore and 1000 coin
        Notice("进阶成功");
        Assert.Contains("精良头盔", Player.Screen());
        GameRun.Frames(() => p.Equips[2][0] == 202);
        // The upgrade costs 1000: 2950 − 1000 = 1950; the ore goes from 20 to 15; the id becomes
        // 202.
        Assert.Equal(1950, p.Coin);
        Assert.Equal(15, p.Stock[5000]);
        // Entry 1 of the EquipInfo answer's "d" array is the helmet.
        var helmet = JsonSerializer.SerializeToElement(GameRun.Server.Requests.EquipInfo(p)).GetProperty("d")[1];
        Assert.Equal(202, helmet.GetProperty("id").GetInt32());
        Assert.Equal(2, helmet.GetProperty("level").GetInt32());
    }

    [Fact]
    public void EquipmentLevelStaysAtMostThePlayersLevel()
    {
        if (GameRun.Isolate()) return;
        var p = NewRole();
        Set(p, () => p.Coin = 3000);
        OpenEquipment();
        // Piece and player are both at level 1, so the client refuses the raise.
        GameRun.Tap("ReinforceMsg");
        Notice("装备等级不能超过主角等级");
        var answer = JsonSerializer.SerializeToElement(GameRun.Server.Requests.Unpack(p, "[{\"RequestId\":1,\"Module\":\"Equip\",\"Action\":\"lvlUp\",\"Param\":\"1\"}]"));
        // The server refuses too (r 1); the piece's level and the coin stay as they were.
        Assert.Equal(1, answer.GetProperty("d")[0].GetProperty("r").GetInt32());
        Assert.Equal(1, p.Equips[1][1]);
        Assert.Equal(3000, p.Coin);
    }
}
