using System.Collections.Generic;
using System.Linq;
using App.Babies;
using App.GameFlags;
using Attributes;
using BattleModel;
using UnityEngine;
using Xunit;

// heroes: summon, team, destiny partners, quality, stars and decompose, experience and skills
public class HeroTests
{
    // at the main menu; the server's record of the player
    static GameServer.Player Start()
    {
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        // The summon and backpack data can take longer to load, so the wait here is 60 seconds
        // instead of the default 20.
        GameRun.Frames(() => FreeTicketManager.Ins.is_init && App.Inventory.BackpackManager.Instance.is_init, 60);
        // The server record is found by the client's player_id.
        return GameRun.Server.Players.Get(PlayerManager.Ins.AccInfo.player_id);
    }

    // a summon from the menu (the day's free one, then diamonds): its troop
    static HeroData Summon(GameServer.Player p)
    {
        // n is the pack's size before the summon, so the new hero is at index n afterwards.
        int n = BabyPackManager.Ins.list_rest_babys.Count;
        GameRun.Tap("Menu/HeroSummo");
        GameRun.Frames(() => BabyPackManager.Ins.list_rest_babys.Count > n);
        // The summoned hero's troop is looked up by its real_id; the summon's soul goes to this
        // troop.
        return BabyPackManager.Ins.FindBabyByRealId(BabyPackManager.Ins.list_rest_babys[n].prop.real_id);
    }

    // the hero list (Menu/HeroUI): its n-th card (troops first, then the pack's heroes) chosen
    static void Choose(int n)
    {
        GameRun.Tap("Menu/HeroUI");
        // The "#n" suffix picks the n-th card in the hero list.
        Taps("HeroCard(Clone)#" + n);
    }

    // taps after a frame, in which the screens shown by the last tap attach their buttons
    static void Taps(params string[] names)
    {
        foreach (string name in names)
        {
            // Running one frame first lets a screen opened by the previous tap attach its buttons
            // before the next name is tapped.
            PlayerLoop.RunFrame(Player.FrameTime);
            GameRun.Tap(name);
        }
    }

    // a summoned troop activated with its soul: the hero list's evolution screen
    static HeroData Activated(GameServer.Player p)
    {
        HeroData troop = Summon(p);
        Choose(1);
        // The soul from the summon pays for the activation.
        Taps("EvolutionButton", "Exchange/ActivateButton");
        GameRun.Frames(() => troop.is_call);
        return troop;
    }

    [Fact]
    public void SummonPutsAHeroInThePackAndItsSoulOnItsTroop()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        // The diamonds pay for the repeat summon; the push reaches the client with the first
        // summon's answer.
        p.Diamond = 300;
        p.Push("info", p.Info());                          // sent with the summon's answer
        HeroData troop = Summon(p);
        // The free ticket was used, and the troop holds 10 soul but is not yet activated.
        Assert.Equal(0, p.FreeTickets);
        Assert.Equal(10, troop.soul);
        Assert.False(troop.is_call);
        Assert.Equal(troop.prop.real_id, BabyPackManager.Ins.list_rest_babys[0].prop.real_id);
        Assert.Equal(troop.prop.real_id, FreeTicketManager.Ins.CallResult.thisBaby.prop.real_id);
        // the result screen shows it, then again (for the diamonds) and ok
        lgSummonShowResultMag result = lgHeroCall.Ins.GetComponent<lgSummonShowResultMag>();
        // Pass 1 shows the free summon; pass 2 shows the repeat bought with diamonds.
        for (int n = 1; n <= 2; n++)
        {
            GameRun.Frames(() => BabyPackManager.Ins.list_rest_babys.Count == n && result.thisSummonHero.SummonPanel.activeSelf
                && result.thisSummonHero.HeroName.text.Contains(BabyPackManager.Ins.list_rest_babys[n - 1].nickName));
            Assert.Contains(result.thisSummonHero.HeroName.text, Player.Screen());
            GameRun.Tap("HeroSummo/SummonPanel");          // the hero shown: its button
            GameRun.Frames(() => result.RepeatBT.activeSelf && result.OKBt.activeSelf);
            // The name is cleared so that pass 2 waits for the new hero's name and does not match
            // the old one.
            result.thisSummonHero.HeroName.text = "";
            if (n == 1) GameRun.Tap("RepeatBT");
        }
        // One repeat summon costs 300 diamonds, and the balance ends at 0.
        Assert.Equal(0, p.Diamond);
        GameRun.Tap("OKBt");
        // OK closes the summon screen.
        Assert.False(lgHeroCall.Ins.gameObject.activeSelf);
    }

    [Fact]
    public void SummonWithoutTicketsOrDiamondsIsRefused()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        // With no free ticket and too few diamonds, the summon is refused.
        p.FreeTickets = 0;
        GameRun.Tap("Menu/HeroSummo");
        GameRun.Frames(() => Player.Screen().Contains("钻石不足，无法召唤"));
        Assert.Empty(BabyPackManager.Ins.list_rest_babys);
        // Nothing was added on either side.
        Assert.Empty(p.Heroes);
    }

    [Fact]
    public void AHeroSetInAFightSlotJoinsTheTeam()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        HeroData troop = Summon(p);
        Choose(1);
        Taps("FightButton", "BT_Exchange1#1");                              // not activated: refused, the slot as the server keeps it
        GameRun.Frames(() => Player.Screen().Contains("NoticeMsg \"该英雄尚未激活\""));
        Assert.DoesNotContain(troop, TeamManager.Instance.GetTeamRoles());
        Taps("Camp/CloseButton", "EvolutionButton", "Exchange/ActivateButton");
        GameRun.Frames(() => troop.is_call);
        Taps("Evolution/CloseButton", "FightButton", "BT_Exchange1#1");     // the team screen's first fight slot
        GameRun.Frames(() => troop.State == BabyStatus.baby_fight);
        // Index 0 of the team is the player's own place (0 in the server's row); fight slots
        // follow, and -1 marks an empty slot.
        Assert.Same(troop, TeamManager.Instance.GetTeamRoles()[1]);
        Assert.Equal(BabyStatus.baby_fight, troop.State);
        Assert.Equal(new List<int> { 0, troop.prop.real_id, -1, -1, -1 }, Row(p));
        Assert.Contains("BabyHeadPrefeb(Clone)", Player.Screen());
        // the next stage: the hero fights beside the player
        GameRun.Tap("Menu/Dungeon");
        GameRun.Tap("SmallDuPrefabNormal0");
        GameRun.Frames(() => Player.Screen().Contains("NameLabel \"幽暗森林(1-1)\""));
        GameRun.Tap("obj_Challenge");
        // The battle is running once its live roles are listed.
        GameRun.Frames(() => AiOrders.BattleData.inst != null && AiOrders.BattleData.inst.RoleListInBattleScene.LiveRoleLogicList.Count > 0);
        Assert.Contains(AiOrders.BattleData.inst.RoleListInBattleScene.LiveRoleLogicList, ai => ai.thisRoleData == troop);
    }

    // troops activated by the test's own call on the server, sent with the answer to a refused summon
    static List<HeroData> Given(GameServer.Player p, params int[] realIds)
    {
        // Only troops the server record lacks are added, each activated at level 1 with id realId
        // × 10 + 1 (for example, 501 gives 5011); existing entries are left as they are.
        foreach (int realId in realIds.Where(id => !p.Troops.ContainsKey(id)))
            p.Troops[realId] = new Dictionary<string, object> { ["realId"] = realId, ["id"] = realId * 10 + 1, ["level"] = 1, ["qlevel"] = 0,
                ["exp"] = 0, ["star"] = 1, ["soul"] = 0, ["isActivated"] = true, ["skill"] = new List<object>() };
        // Sent delivers the troops and waits until the client knows each real id.
        Sent(p, () => realIds.All(id => BabyPackManager.Ins.FindBabyByRealId(id) != null));
        return realIds.Select(BabyPackManager.Ins.FindBabyByRealId).ToList();
    }

    static void Sent(GameServer.Player p, System.Func<bool> until)
    {
        // With no free ticket the summon is refused, so it adds no hero; the pushed troops ride on
        // its answer.
        p.FreeTickets = 0;
        // The push comes before the tap so that the summon's answer carries it.
        p.Push("troop", p.Troops.Values.ToList());
        GameRun.Tap("Menu/HeroSummo");
        GameRun.Frames(until);
    }

    /// <summary>
    /// The loading panel hides once the last request has been answered.
    /// </summary>
    static void Answered() { GameRun.Frames(() => !Loading.Ins.LoadingPanel.activeSelf); }

    static List<int> Row(GameServer.Player p)
    {
        List<object> table = (List<object>)p.TroopStatus["table"];
        // An empty table stands for the default row: the player's 0 and four empty slots.
        return table.Count == 0 ? new List<int> { 0, -1, -1, -1, -1 } : (List<int>)((Dictionary<string, object>)table[0])["row"];
    }

    [Fact]
    public void AHeroTwiceOrALockedFightSlotIsRefused()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        Given(p, 501, 502, 503);
        Choose(1);
        Taps("FightButton", "BT_Exchange1#1");
        GameRun.Frames(() => Row(p)[1] == 501);
        // Hero 501, already in slot 1, is put on slot 2 as well; the row later shows slot 2 taken
        // by 502.
        Taps("BT_Exchange1#2");                           // the same hero twice
        Choose(2);
        Taps("FightButton", "BT_Exchange1#2");
        GameRun.Frames(() => Row(p)[2] == 502);
        // level 1 opens two fight slots: the third is locked
        Choose(3);
        Taps("FightButton", "BT_Exchange1#3");
        // At level 1 the third fight slot is locked, and the client refuses the hero without
        // changing the row.
        Assert.Contains("NoticeMsg \"该位置在主角5级时开放\"", Player.Screen());
        Answered();
        // Neither refusal changed the server's row.
        Assert.Equal(new List<int> { 0, 501, 502, -1, -1 }, Row(p));
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void APartnerIsSetInAnUnlockedSlot()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        HeroData troop = Given(p, 502)[0];
        Choose(1);
        // Slot 5 is the first partner slot, locked below level 15.
        Taps("FightButton", "BT_Exchange1#5");            // the first partner slot: level 1 unlocks none
        Assert.Contains("NoticeMsg \"该位置在主角15级时开放\"", Player.Screen());
        p.Level = 15;
        p.Push("info", p.Info());
        // The level reaches the client through the refused summon's answer.
        Sent(p, () => PlayerManager.Ins.theMe.lvl == 15);
        Choose(1);
        Taps("FightButton", "BT_Exchange1#5");
        GameRun.Frames(() => ((System.Collections.IList)p.TroopStatus["partner"]).Count == 3);
        // The partner list has three places; 0 marks an empty one.
        Assert.Equal(new List<int> { 502, 0, 0 }, p.TroopStatus["partner"]);
        Assert.Same(troop, DestinyManager.Instance.list_XHB[0]);
        // Setting the partner in fight slot 1 makes it a fighter on the server.
        Taps("BT_Exchange1#1");                           // in a fight slot, it is no partner
        GameRun.Frames(() => Row(p)[1] == 502);
        Taps("BT_Exchange1#5");
        // Slot 5 now refuses it because it is already fighting.
        Assert.Contains("NoticeMsg \"(已上阵)\"", Player.Screen());
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void QualityRisesForCoinsAtTheLevelNeeded()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        HeroData troop = Given(p, 501)[0];
        GameRun.Tap("Menu/Player_UpGrade");               // the player's quality-up opened before: not over the hero's
        Choose(1);
        Taps("QualityButton", "UpGrade/UpGradeButton");   // level 5 needed
        // Opening the hero's quality-up hid the player's upgrade panel.
        Assert.False(UIIndexPanelLogic.Ins.transform.Find("Player_UpGrade").gameObject.activeSelf);
        Assert.Contains("NoticeMsg \"等级不足，无法进阶\"", Player.Screen());
        // Troop level 5 and 1000 coin meet the quality-up's needs; both are sent with the next
        // refused summon.
        p.Troops[501]["level"] = 5;
        p.Coin = 1000;
        p.Push("info", p.Info());
        Sent(p, () => troop.lvl == 5 && PlayerManager.Ins.theMe.coin == 1000);
        Choose(1);
        Taps("QualityButton", "UpGrade/UpGradeButton");
        GameRun.Frames(() => troop.qualityLvl == 1);
        // Quality +1 costs all 1000 coin.
        Assert.Equal(0, p.Coin);
        Assert.Equal(1, p.Troops[501]["qlevel"]);
        // The hero card shows the new +1 and the troop's level.
        Assert.Contains("ChosenHero \"[F1F1F1]" + troop.nickName + " +1[-] Lv.5", Player.Screen());
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void ThePlayersQualityRisesFromTheUpgradeScreen()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        p.Level = 5;
        p.Coin = 1000;
        p.Push("info", p.Info());
        // Both the level and the equipment data must be on the client before the upgrade screen is
        // opened.
        Sent(p, () => PlayerManager.Ins.theMe.lvl == 5 && PlayerManager.Ins.theMe.isNetEquipInit);
        GameRun.Tap("Menu/Player_UpGrade");
        // At level 5 the screen offers quality +1.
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
        // The first summon uses the free ticket; the second is paid with the 300 diamonds.
        Summon(p);
        p.Diamond = 300;
        Summon(p);
        HeroData hero = BabyPackManager.Ins.list_rest_babys[0], material = BabyPackManager.Ins.list_rest_babys[1];
        // The level and coin change only on the server, where the request is checked; they are not
        // pushed to the client.
        p.Heroes[0]["level"] = 5;
        p.Coin = 1000;
        // A quality-up with no material is refused: both heroes stay.
        BabyPackManager.Ins.SubmitBabyIds(hero.uuid, new List<string>());     // no material
        Answered();
        Assert.Equal(2, p.Heroes.Count);
        BabyPackManager.Ins.SubmitBabyIds(hero.uuid, new List<string> { material.uuid });
        // The material hero leaves the pack and the chosen hero remains, with quality 1.
        GameRun.Frames(() => BabyPackManager.Ins.list_rest_babys.Count == 1);
        Assert.Equal(1, BabyPackManager.Ins.list_rest_babys[0].qualityLvl);
        Assert.Equal(hero.uuid, BabyPackManager.Ins.list_rest_babys[0].uuid);
        Assert.Equal(1, p.Heroes[0]["qlevel"]);
        // The rise spends all 1000 coin.
        Assert.Equal(0, p.Coin);
    }

    [Fact]
    public void StarsRiseWithSoulFromADecomposedHero()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        HeroData troop = Activated(p);
        // The activation used the troop's soul, so star-up is refused and the star stays at 1.
        Taps("Right/StarUpButton");                       // no soul left after the activation
        GameRun.Frames(() => Player.Screen().Contains("NoticeMsg \"战魂不足，无法升星\""));
        Assert.Equal(1, troop.star);
        HeroData hero = BabyPackManager.Ins.list_rest_babys[0];
        Choose(2);                                        // the pack's hero, after its troop
        // The hero is locked first, then the sacrifice screen shows its name.
        Taps("LockButton", "SacrificeButton");
        Assert.Contains("SyText \"" + hero.nickName + ": ", Player.Screen());
        Taps("DecomposeButton");                          // a locked hero stays
        // Decomposing a locked hero is refused, and the pack keeps it.
        GameRun.Frames(() => Player.Screen().Contains("NoticeMsg \"该英雄不存在或已锁定\""));
        Assert.Single(BabyPackManager.Ins.list_rest_babys);
        Taps("Menu/HeroUI", "UnlockButton", "SacrificeButton", "DecomposeButton");
        // Decomposing the unlocked hero gives its troop 10 soul.
        GameRun.Frames(() => BabyPackManager.Ins.list_rest_babys.Count == 0 && troop.soul == 10);
        // The soul is set only on the server, which checks the star-up; going to star 2 spends all
        // 20.
        p.Troops[troop.prop.real_id]["soul"] = 20;
        Choose(1);
        Taps("EvolutionButton", "Right/StarUpButton");
        GameRun.Frames(() => troop.star == 2);
        Assert.Equal(0, troop.soul);
        Assert.Contains("PackageValue \"0/", Player.Screen());   // heroes in the pack / places
        // 60 diamonds pay for one extension of the pack.
        p.Diamond = 60;
        int bought = BabyPackManager.Ins.thisBuyTimes;
        Taps("ExtendButton");
        GameRun.Frames(() => BabyPackManager.Ins.thisBuyTimes == bought + 1);
        // One extension adds 5 places on the server.
        Assert.Equal(5, p.HeroMaxAdd);
        // The count label's total follows the new size.
        Assert.Contains("PackageValue \"0/" + BabyPackManager.Ins.GetTotalBabyCount() + "\"", Player.Screen());
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void ExperienceItemsAndSkillLevels()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = Start();
        HeroData troop = Given(p, 501)[0];
        Choose(1);
        Taps("ExpButton");                                // a new role's hero experience potions (1050)
        // One potion (item 1050) gives 100 experience.
        GameRun.Frames(() => (int)p.Troops[501]["exp"] == 100);
        Answered();
        // After one use, 2 potions remain.
        Assert.Equal(2, p.Stock[1050]);
        Assert.Equal(100, troop.exp);
        Taps("ExpButton");                                // not above the player's level
        // At the player's level 1 a second potion is refused, and none is used.
        GameRun.Frames(() => Player.Screen().Contains("不能再升级、升级失败"));
        Assert.Equal(2, p.Stock[1050]);
        p.Level = 2;                                      // at the player's level 2, the potion's level shows on the card
        p.Push("info", p.Info());
        // Level 2 on the client allows the potion again.
        Sent(p, () => PlayerManager.Ins.theMe.lvl == 2);
        Choose(1);
        Taps("ExpButton");
        GameRun.Frames(() => Player.Screen().Contains("Hero_Lv \"Lv.2\""));
        ((List<object>)p.Troops[501]["skill"]).Add(new Dictionary<string, object> { ["id"] = 50111, ["level"] = 1, ["qlt"] = 1 });
        p.Troops[501]["level"] = 2;
        p.Coin = 200;
        Sent(p, () => troop.GetSkill(50111) != null);
        Choose(1);
        Taps("InfoButton", "Info/Skill0");               // the hero screen's first skill button
        GameRun.Frames(() => troop.GetSkill(50111).lvl == 2);
        // The skill's rise to level 2 costs all 200 coin.
        Assert.Equal(0, p.Coin);
        p.Coin = 5000;                                    // and its quality for coins and scrolls
        // ReplaceSkill is called directly with the skill's slot.
        PlayerManager.Ins.theMe.ReplaceSkill(troop, troop.GetSkillSlot(50111));
        GameRun.Frames(() => troop.GetSkill(50111).quality == 2);
        // Raising the skill to quality 2 spends all 5000 coin.
        Assert.Equal(0, p.Coin);
    }
}
