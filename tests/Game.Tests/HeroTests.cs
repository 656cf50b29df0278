using System.Collections.Generic;
using System.Linq;
using App.Babies;
using App.GameFlags;
using Attributes;
using BattleModel;
using UnityEngine;
using Xunit;

// J20-J24, J26 heroes: summon, team, destiny partners, quality, stars and decompose, experience and skills
public class HeroTests
{
    // stands for the missing hero screens that receive the hero managers' answers
    public class Receiver : MonoBehaviour
    {
        public int got, done;     // answers to the team and to the quality, star and activation requests
        void Got(int realId) { got++; }
        void Done() { done++; }
    }

    // at the main menu; the server's record of the player
    static GameServer.Player Start()
    {
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        GameRun.Frames(() => FreeTicketManager.Ins.is_init && App.Inventory.BackpackManager.Instance.is_init, 60);
        return GameRun.Server.Players.Get(PlayerManager.Ins.AccInfo.player_id);
    }

    // a summon from the menu (the day's free one, then diamonds): its troop
    static HeroData Summon(GameServer.Player p)
    {
        int n = BabyPackManager.Ins.list_rest_babys.Count;
        GameRun.Tap("Menu/HeroSummo");
        GameRun.Frames(() => BabyPackManager.Ins.list_rest_babys.Count > n);
        return BabyPackManager.Ins.FindBabyByRealId(BabyPackManager.Ins.list_rest_babys[n].prop.real_id);
    }

    // a summoned troop activated with its soul
    static HeroData Activated(GameServer.Player p, Receiver r)
    {
        HeroData troop = Summon(p);
        BabyPackManager.Ins.Duihuan_Obj = r.gameObject;
        BabyPackManager.Ins.Duihuan_Fun = "Done";
        BabyPackManager.Ins.StartBabyAction(troop);
        GameRun.Frames(() => troop.is_call);
        return troop;
    }

    static Receiver NewReceiver() { return new GameObject("receiver").AddComponent<Receiver>(); }

    static Dictionary<string, object> ServerTroop(GameServer.Player p, HeroData troop) { return p.Troops[troop.prop.real_id]; }

    [Fact]
    public void SummonPutsAHeroInThePackAndItsSoulOnItsTroop()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        p.Diamond = 300;
        p.Push("info", p.Info());                          // sent with the summon's answer
        HeroData troop = Summon(p);
        Assert.Equal(0, p.FreeTickets);
        Assert.Equal(10, troop.soul);
        Assert.False(troop.is_call);
        Assert.Equal(troop.prop.real_id, BabyPackManager.Ins.list_rest_babys[0].prop.real_id);
        Assert.Equal(troop.prop.real_id, FreeTicketManager.Ins.CallResult.thisBaby.prop.real_id);
        // the result screen shows it, then again (for the diamonds) and ok
        lgSummonShowResultMag result = lgHeroCall.Ins.GetComponent<lgSummonShowResultMag>();
        for (int n = 1; n <= 2; n++)
        {
            GameRun.Frames(() => BabyPackManager.Ins.list_rest_babys.Count == n && result.thisSummonHero.SummonPanel.activeSelf
                && result.thisSummonHero.HeroName.text.Contains(BabyPackManager.Ins.list_rest_babys[n - 1].nickName));
            result.thisSummonHero.CallFunc(0);              // the hero shown: its button
            GameRun.Frames(() => result.RepeatBT.activeSelf && result.OKBt.activeSelf);
            result.thisSummonHero.HeroName.text = "";
            if (n == 1) GameRun.Tap("RepeatBT");
        }
        Assert.Equal(0, p.Diamond);
        GameRun.Tap("OKBt");
        Assert.False(lgHeroCall.Ins.gameObject.activeSelf);
    }

    [Fact]
    public void SummonWithoutTicketsOrDiamondsIsRefused()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        p.FreeTickets = 0;
        GameRun.Tap("Menu/HeroSummo");
        GameRun.Frames(() => Player.Screen().Contains("钻石不足，无法召唤"));
        Assert.Empty(BabyPackManager.Ins.list_rest_babys);
        Assert.Empty(p.Heroes);
    }

    [Fact]
    public void AHeroSetInAFightSlotJoinsTheTeam()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        Receiver r = NewReceiver();
        HeroData troop = Activated(p, r);
        BabyPackManager.Ins.BabyObj = r.gameObject;
        BabyPackManager.Ins.BabyFun = "Got";
        BabyPackManager.Ins.Baby_NeedSpId = -1;
        Assert.Equal(0, BabyPackManager.Ins.RequestBabyUpgrade(troop, 1, 2));
        GameRun.Frames(() => r.got == 1);
        Assert.Same(troop, TeamManager.Instance.GetTeamRoles()[1]);
        Assert.Equal(BabyStatus.baby_fight, troop.State);
        Assert.Equal(new List<int> { 0, troop.prop.real_id, -1, -1, -1 }, Row(p));
        // the next stage: the hero fights beside the player
        GameRun.Tap("Menu/Dungeon");
        GameRun.Tap("SmallDuPrefabNormal0");
        GameRun.Frames(() => Player.Screen().Contains("NameLabel \"幽暗森林(1-1)\""));
        GameRun.Tap("obj_Challenge");
        GameRun.Frames(() => AiOrders.BattleData.inst != null && AiOrders.BattleData.inst.RoleListInBattleScene.LiveRoleLogicList.Count > 0);
        Assert.Contains(AiOrders.BattleData.inst.RoleListInBattleScene.LiveRoleLogicList, ai => ai.thisRoleData == troop);
    }

    // troops activated by the test's own call on the server, sent with the answer to a refused summon
    static List<HeroData> Given(GameServer.Player p, params int[] realIds)
    {
        foreach (int realId in realIds.Where(id => !p.Troops.ContainsKey(id)))
            p.Troops[realId] = new Dictionary<string, object> { ["realId"] = realId, ["id"] = realId * 10 + 1, ["level"] = 1, ["qlevel"] = 0,
                ["exp"] = 0, ["star"] = 1, ["soul"] = 0, ["isActivated"] = true, ["skill"] = new List<object>() };
        Sent(p, () => realIds.All(id => BabyPackManager.Ins.FindBabyByRealId(id) != null));
        return realIds.Select(BabyPackManager.Ins.FindBabyByRealId).ToList();
    }

    static void Sent(GameServer.Player p, System.Func<bool> until)
    {
        p.FreeTickets = 0;
        p.Push("troop", p.Troops.Values.ToList());
        GameRun.Tap("Menu/HeroSummo");
        GameRun.Frames(until);
    }

    static void Answered() { GameRun.Frames(() => !Loading.Ins.LoadingPanel.activeSelf); }

    static List<int> Row(GameServer.Player p) { return (List<int>)((Dictionary<string, object>)((List<object>)p.TroopStatus["table"])[0])["row"]; }

    [Fact]
    public void AFullFightRowOrAHeroTwiceIsRefused()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        List<HeroData> troops = Given(p, 501, 502, 503);
        Receiver r = NewReceiver();
        BabyPackManager.Ins.BabyObj = r.gameObject;
        BabyPackManager.Ins.BabyFun = "Got";
        BabyPackManager.Ins.Baby_NeedSpId = -1;
        Assert.Equal(0, BabyPackManager.Ins.RequestBabyUpgrade(troops[0], 1, 2));
        Assert.Equal(-2, BabyPackManager.Ins.RequestBabyUpgrade(troops[0], 1, 3));   // the same hero twice
        Assert.Equal(0, BabyPackManager.Ins.RequestBabyUpgrade(troops[1], 1, 3));
        GameRun.Frames(() => r.got == 2);
        // level 1 opens two fight slots: a third hero is refused
        Assert.Equal(0, BabyPackManager.Ins.RequestBabyUpgrade(troops[2], 1, 4));
        Answered();
        Assert.Equal(2, r.got);
        Assert.Equal(new List<int> { 0, 501, 502, -1, -1 }, Row(p));
    }

    [Fact]
    public void APartnerIsSetInAnUnlockedSlot()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        HeroData troop = Given(p, 502)[0];
        Assert.Equal(0, DestinyManager.Instance.SetPartner(0, troop));
        DestinyManager.Instance.SavePartners();     // level 1 unlocks no partner slot
        Answered();
        Assert.Empty((List<object>)p.TroopStatus["partner"]);
        p.Level = 15;
        DestinyManager.Instance.SavePartners();
        Answered();
        Assert.Equal(new List<int> { 502, 0, 0 }, p.TroopStatus["partner"]);
        Assert.Same(troop, DestinyManager.Instance.list_XHB[0]);
    }

    [Fact]
    public void QualityRisesForCoinsAtTheLevelNeeded()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        HeroData troop = Given(p, 501)[0];
        Receiver r = NewReceiver();
        BabyPackManager.Ins.UpQuality_FunObj = r.gameObject;
        BabyPackManager.Ins.UpQuality_FunName = "Done";
        p.Troops[501]["level"] = 5;
        p.Coin = 999;
        BabyPackManager.Ins.StartBabyRequest(troop);     // 1000 coins needed
        Answered();
        Assert.Equal(0, r.done);
        p.Coin = 1000;
        BabyPackManager.Ins.StartBabyRequest(troop);
        GameRun.Frames(() => r.done == 1);
        GameRun.Frames(() => troop.qualityLvl == 1);
        Assert.Equal(0, p.Coin);
        Assert.Equal(1, p.Troops[501]["qlevel"]);
    }

    [Fact]
    public void ThePlayersQualityRisesFromTheUpgradeScreen()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        p.Level = 5;
        p.Coin = 1000;
        p.Push("info", p.Info());
        Sent(p, () => PlayerManager.Ins.theMe.lvl == 5 && PlayerManager.Ins.theMe.isNetEquipInit);
        GameRun.Tap("Menu/Player_UpGrade");
        Assert.Contains("RightQualityLvl \"[F1F1F1]+1\"", Player.Screen());
        GameRun.Tap("UpGradeButton");
        GameRun.Frames(() => PlayerManager.Ins.theMe.qualityLvl == 1);
        Assert.Equal(1, p.Qlevel);
        Assert.Equal(0, p.Coin);
        Assert.Empty(PlayerLoop.Errors);
        // a material cell's "where to get": the stage it drops in (item 5000: map 101)
        UIIndexPanelLogic.Ins.transform.Find("Player_UpGrade").SendMessage("OpenGo_Fuben_Panel", App.Inventory.ItemCatalog.Instance.GetResource(5000));
        GameRun.Frames(() => Player.Screen().Contains("NameLabel \"幽暗森林(1-1)\""));
    }

    [Fact]
    public void APackHeroRisesWithAnotherAsMaterial()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        Summon(p);
        p.Diamond = 300;
        Summon(p);
        HeroData hero = BabyPackManager.Ins.list_rest_babys[0], material = BabyPackManager.Ins.list_rest_babys[1];
        p.Heroes[0]["level"] = 5;
        p.Coin = 1000;
        BabyPackManager.Ins.SubmitBabyIds(hero.uuid, new List<string>());     // no material
        Answered();
        Assert.Equal(2, p.Heroes.Count);
        BabyPackManager.Ins.SubmitBabyIds(hero.uuid, new List<string> { material.uuid });
        GameRun.Frames(() => BabyPackManager.Ins.list_rest_babys.Count == 1);
        Assert.Equal(1, BabyPackManager.Ins.list_rest_babys[0].qualityLvl);
        Assert.Equal(hero.uuid, BabyPackManager.Ins.list_rest_babys[0].uuid);
        Assert.Equal(1, p.Heroes[0]["qlevel"]);
        Assert.Equal(0, p.Coin);
    }

    [Fact]
    public void StarsRiseWithSoulFromADecomposedHero()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        Receiver r = NewReceiver();
        HeroData troop = Activated(p, r);
        BabyPackManager.Ins.StartBabyTransfer(troop);     // no soul left after the activation
        Answered();
        Assert.Equal(1, troop.star);
        HeroData hero = BabyPackManager.Ins.list_rest_babys[0];
        RequestApi.SetHeroLocked(0, hero.uuid);
        BabyPackManager.Ins.SubmitBabyByUuid(hero.uuid);  // a locked hero stays
        Answered();
        Assert.Single(BabyPackManager.Ins.list_rest_babys);
        RequestApi.SetHeroUnlocked(0, hero.uuid);
        GameRun.Tap("Menu/DeCompose");
        PlayerLoop.RunFrame(Player.FrameTime);       // the dialog wires its buttons
        GameRun.Tap("DecomposeButton");
        GameRun.Frames(() => BabyPackManager.Ins.list_rest_babys.Count == 0 && troop.soul == 10);
        p.Troops[troop.prop.real_id]["soul"] = 20;
        GameObject evolution = new GameObject("Evolution");     // the star-up screen: the hero's cell, then its button
        evolution.AddComponent<EvolutionItem>().CallFunc(troop.prop.real_id);
        evolution.AddComponent<EvolutionMag>().CallFunc(1);
        GameRun.Frames(() => troop.star == 2);
        Assert.Equal(0, troop.soul);
        GameRun.Tap("Menu/MainTeam");
        Assert.Contains("PackageValue \"0/", Player.Screen());   // the hero list: heroes in the pack / places
        p.Diamond = 60;
        int bought = BabyPackManager.Ins.thisBuyTimes;
        BabyPackManager.Ins.RequestBabyReset(0);
        GameRun.Frames(() => BabyPackManager.Ins.thisBuyTimes == bought + 1);
        Assert.Equal(5, p.HeroMaxAdd);
    }

    [Fact]
    public void ExperienceItemsAndSkillLevels()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        p.Stock[1050] = 3;
        p.Push("item", new[] { new Dictionary<string, object> { ["id"] = 1050, ["qtt"] = 3 } });
        HeroData troop = Given(p, 501)[0];
        HeroUpgradeManager.Instance.BeginHeroUpgrade(troop);
        Assert.True(PlayerManager.Ins.theMe.UseItemOnBaby(501, 1050, 1));
        Assert.Equal(0, HeroUpgradeManager.Instance.UseExpItem());
        Answered();
        Assert.Equal(100, p.Troops[501]["exp"]);
        Assert.Equal(2, p.Stock[1050]);
        Assert.Equal(100, troop.exp);
        ((List<object>)p.Troops[501]["skill"]).Add(new Dictionary<string, object> { ["id"] = 50111, ["level"] = 1, ["qlt"] = 1 });
        p.Troops[501]["level"] = 2;
        p.Coin = 200;
        Sent(p, () => troop.GetSkill(50111) != null);
        lgHeroDefine.Instance.ShowHeroMsg.real_Id = 501;
        GameRun.Tap("Menu/HeroHome");                     // the hero screen's first skill button
        UIIndexPanelLogic.Ins.transform.Find("HeroHome").GetComponent<lgHeroMag>().Info.CallSkillFunc(0);
        GameRun.Frames(() => troop.GetSkill(50111).lvl == 2);
        Assert.Equal(0, p.Coin);
        p.Coin = 5000;                                    // and its quality for coins and scrolls
        PlayerManager.Ins.theMe.ReplaceSkill(troop, troop.GetSkillSlot(50111));
        GameRun.Frames(() => troop.GetSkill(50111).quality == 2);
        Assert.Equal(0, p.Coin);
    }
}
