/*
 * Checks friends, world chat, trumpet, union and MOMO flows through two accounts. The game's own
 * account is driven by taps and typed commands. A second account is made with Other and acts
 * through Ask, which posts one packed request straight to the test server's request handler. Me is
 * the server's record of the game's player, so tests can read and set its level, diamonds, stamina
 * and union on the server side. Changes made by the other account reach the game only with the
 * reply to a later request, which is why Sync follows each of them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using AiOrders;
using App.Babies;
using App.GameFlags;
using App.Inventory;
using BattleModel;
using Game.Core;
using SimpleJson;
using UnityEngine;
using Xunit;

// friends, chat, trumpet, union, MOMO panel; the other account signs in to the server stand-in directly
public class SocialTests
{
    /// <summary>
    /// The game's player is looked up on the server by world_id, as a string.
    /// </summary>
    static GameServer.Player Me { get { return GameRun.Server.Players.Get(PlayerManager.Ins.theMe.world_id.ToString()); } }

    // a second account with a role, and its login token
    static GameServer.Player Other(int level, out string token)
    {
        // The sign-in answer carries its payload under "d", with the token and the account id as
        // strings.
        var signIn = (Dictionary<string, object>)((Dictionary<string, object>)GameRun.Server.Accounts.SignIn(LoginTests.NewEmail(), "pw"))["d"];
        token = (string)signIn["token"];
        var o = GameRun.Server.Players.ForAccount(int.Parse((string)signIn["id"]));
        // The role fields are set on the server record directly, and no role-creation request is
        // sent.
        o.Role = 1; o.Quality = 1; o.Level = level; o.Name = "友" + o.Id;
        return o;
    }

    // one request of that account straight to the stand-in: its answer code
    static int Ask(GameServer.Player o, string module, string action, object param)
    {
        // Param goes through ToString, so an int id and a comma-joined string such as "5,1" are
        // both sent as text.
        string pack = JsonSerializer.Serialize(new[] { new { RequestId = 1, Module = module, Action = action, Param = param.ToString() } });
        var answer = JsonSerializer.SerializeToElement(GameRun.Server.Requests.Unpack(o, pack));
        // The answer code is read from d[0].r. The tests expect 0 for success and 2 or 3 for
        // refusals.
        return answer.GetProperty("d")[0].GetProperty("r").GetInt32();
    }

    // the game's level and diamonds on both sides; a request brings the game the stand-in's pushes
    static void Grow(int level, int diamond)
    {
        // Writing both the server and the client copy keeps them equal without a request between
        // them.
        Me.Level = PlayerManager.Ins.theMe.lvl = level;
        Me.Diamond = PlayerManager.Ins.theMe.diamond = diamond;
    }

    static void Sync()
    {
        bool done = false;
        // Any request would do. The mail box query is used here only so that its reply brings the
        // pending pushes.
        ServerRequest req = new ServerRequest { id = NetworkManager.Ins.a(), M = "mail", aji = "mailBox", P = "0,1,20" };
        req.A((r, d, q) => done = true);
        NetworkManager.Ins.A(req);
        // done is set by the reply callback, so this blocks until the reply and its pushes have
        // been handled.
        GameRun.Frames(() => done);
    }

    static void Start()
    {
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        // Both managers must have finished their first load before the friend and union tests tap
        // their panels.
        GameRun.Frames(() => FriendManager.Ins.is_init && UnionManager.Instance.is_init);
    }

    // the game asks the chat gate at most every 10 s from its start
    static void OpenChat()
    {
        GameRun.Frames(() => Time.realtimeSinceStartup >= 10, 40);
        GameRun.Tap("BT_ChatRoom");
        // This waits until the game's world_state reaches 2 before the chat tests type anything.
        GameRun.Frames(() => Game.Core.ChatService.Ins.world_state == 2, 40);
    }

    static void Notice(string text) { GameRun.Frames(() => Player.Screen().Contains(text)); }

    [Fact]
    public void FriendRequestAcceptedAndStaminaGiven()
    {
        if (GameRun.Isolate()) return;
        Start();
        var other = Other(5, out _);
        GameRun.Tap("Menu/RelationShip");
        GameRun.Frames(() => UIFriendMag.Instance != null);
        GameRun.Tap("ButtonAddFriend");
        Assert.Equal("", Player.Command("type NoticeInput " + other.Id));
        GameRun.Tap("ConfirmButton");
        // The invite is seen on the server's record of the other account, not in the game.
        GameRun.Frames(() => other.Invites.Contains(Me.Id));
        Assert.Equal(0, Ask(other, "friend", "processInvitation", Me.Id + ",1"));
        Assert.Equal(0, Ask(other, "friend", "presentSta", Me.Id));
        Sync();
        // After the gift, the friend entry shows one stamina pull left for today.
        Assert.Equal(1, FriendManager.Ins.dic_friends.Single(f => f.Key == other.Id).Value.thisDayLeftPullStaTimes);
        int sta = Me.Sta;
        GameRun.Tap("ButtonFriendList");
        // The button alone is not enough. The wait also needs its btFriendListEvent component, or
        // the tap would reach no handler.
        GameRun.Frames(() => GameObject.Find("PullStaButton") != null && GameObject.Find("PullStaButton").GetComponents<btFriendListEvent>().Length > 0);
        GameRun.Tap("PullStaButton");
        GameRun.Frames(() => Me.Sta == sta + 1);
        Assert.Equal(2, Ask(other, "friend", "presentSta", Me.Id));     // one gift a day
        Assert.Equal(0, Ask(other, "friend", "delete", Me.Id));        // removed by the other: gone from the list too
        Sync();
        Assert.DoesNotContain(FriendManager.Ins.dic_friends, f => f.Key == other.Id);
    }

    [Fact]
    public void FriendIdsOfTheWrongLengthAndFullListsAreRefused()
    {
        if (GameRun.Isolate()) return;
        Start();
        GameRun.Tap("Menu/RelationShip");
        GameRun.Frames(() => UIFriendMag.Instance != null);
        // Each pair is an id typed into the add box and the notice expected for it. The cases are
        // ten digits, four digits (too short), eleven digits, and a well-formed five-digit id that
        // belongs to nobody.
        foreach (string[] idAndNotice in new[] { new[] { "9999999999", LanguageManager.Ins.A("EF8") }, new[] { "1234", "ID至少为5位数字" }, new[] { "12345678901", LanguageManager.Ins.A("EF8") }, new[] { "99999", "该玩家不存在" } })
        {
            GameRun.Tap("ButtonAddFriend");
            Assert.Equal("", Player.Command("type NoticeInput " + idAndNotice[0]));
            GameRun.Tap("ConfirmButton");
            Notice(idAndNotice[1]);
        }
        var other = Other(5, out _);
        // The other's friend list is filled to the game's maximum with negative ids, which match
        // no real player.
        for (int i = 0; i < FriendManager.Ins.GetMaxFriendCount(); i++) other.Friends.Add(-1 - i);
        // An invite to a full list returns 3 and leaves no invite behind.
        Assert.Equal(3, Ask(Me, "friend", "invite", other.Id));
        Assert.Empty(other.Invites);
    }

    [Fact]
    public void WorldChatLineReachesTheOtherAccountFiltered()
    {
        if (GameRun.Isolate()) return;
        Start();
        Grow(10, 10);
        var other = Other(10, out string token);
        var heard = new List<string>();
        // A second client goes through the gate to the connector port it is given, then enters
        // chat with the other account's token. Its onChat handler collects every message text.
        var pomelo = new PomeloClient(App.ServerConfig.ServerConfig2.pomelo);
        pomelo.init();
        pomelo.A("gate.gateHandler.queryEntry", new JsonObject { ["uid"] = "1" }, gate => {
            var connector = new PomeloClient("127.0.0.1:" + gate["port"]);
            connector.init();
            // The handler runs off the test's thread, so heard is locked both here and where it is
            // read.
            connector.A("onChat", m => { lock (heard) heard.Add((string)((JsonObject)m["body"])["msg"]); });
            connector.A("connector.entryHandler.enter", new JsonObject { ["username"] = other.Id.ToString(), ["rid"] = "1", ["token"] = token }, r => { });
        });
        OpenChat();
        Assert.Equal("", Player.Command("type editInputText 我是GM"));
        GameRun.Tap("SendMessageButton");
        // The other account receives the line with its last two characters masked by asterisks.
        GameRun.Frames(() => { lock (heard) return heard.Contains("我是**"); });
        GameRun.Frames(() => MessageCenter.Instance.PublicMessageList.Count == 1);
        Assert.Equal(5, Me.Diamond);       // no free line left today: 5 diamonds
    }

    [Fact]
    public void ChatRefusedBelowLevel10AndInsideTheCooldown()
    {
        if (GameRun.Isolate()) return;
        Start();
        OpenChat();
        Assert.Equal("", Player.Command("type editInputText hello"));
        GameRun.Tap("SendMessageButton");
        Notice("主角未满10级，无法聊天");
        Grow(10, 10);
        GameRun.Tap("SendMessageButton");
        // Right after a send that goes through, the send button's collider is off, so a second tap
        // has no effect.
        Assert.False(GameObject.Find("SendMessageButton").collider.enabled);
        Assert.Equal("no tap: the collider of SendMessageButton is disabled", Player.Command("tap SendMessageButton"));
        // The collider comes back once the chat cooldown has passed.
        GameRun.Frames(() => GameObject.Find("SendMessageButton").collider.enabled, 40);
    }

    [Fact]
    public void TrumpetMessageIsBroadcastToBoth()
    {
        if (GameRun.Isolate()) return;
        Start();
        var other = Other(5, out _);
        Grow(1, 100);
        // One frame is run after Grow, before the trumpet panel is tapped.
        PlayerLoop.RunFrame(Player.FrameTime);
        GameRun.Tap("xiaoLaBaInner");
        Assert.Equal("", Player.Command("type xiaoLaBaInput/editInput 大家好"));
        GameRun.Tap("Panel/okBtn");
        GameRun.Frames(() => xiaoLaBaShowMgr.inst.CurMsgLabel.text.Contains("大家好"), 40);
        Assert.Contains(PlayerManager.Ins.theMe.NickName, xiaoLaBaShowMgr.inst.CurMsgLabel.text);
        // The trumpet costs 20 of the 100 diamonds.
        Assert.Equal(80, Me.Diamond);
        // The other account gets the trumpet only as a push queued on the server, so its pushes
        // are searched as JSON.
        Assert.Contains("大家好", JsonSerializer.Serialize(other.Pushes, GameServer.Server.JsonOptions));
    }

    [Fact]
    public void UnionCreatedJoinedByTheOtherAndItsBossFought()
    {
        if (GameRun.Isolate()) return;
        Start();
        // Level 20 and 600 diamonds are set before the union screen is opened and a union is
        // created.
        Grow(20, 600);
        GameRun.Tap("Union");
        GameRun.Frames(() => lgUnionMsg.Ins != null);
        GameRun.Tap("CreateUnionButton");
        string name = "会" + Me.Id;
        Assert.Equal("", Player.Command("type NameInputText " + name));
        Assert.Null(GameObject.Find("Notice8ConfirmButton"));       // only inside its open question
        GameRun.Tap("ConfirmCreateButton");
        GameRun.Tap("Notice8ConfirmButton");
        Notice("您已成功创建公会");
        GameRun.Tap("ConfirmButton");
        GameRun.Frames(() => UnionManager.Instance.theUinion.is_join && lgHaveUnionMsg.Ins != null && lgHaveUnionMsg.Ins.IsOpen);
        var other = Other(15, out _);
        // The other account joins by the union id kept on the server's record of the game's
        // player.
        Assert.Equal(0, Ask(other, "union", "join", Me.Union.Id));
        Sync();
        Assert.Equal(2, UnionManager.Instance.theUinion.list_member.Count);
        GameRun.Tap("MemberItemPrefab(Clone)#2");    // the other's member row (the leader sorts first) chosen, worshipped, kicked
        GameRun.Tap("WorshipButton");
        // A worship shows up as union coin on the other's server record.
        GameRun.Frames(() => other.WorshipCoin > 0);
        GameRun.Tap("KickButton");
        // The kick clears the other's union on the server and drops the game's member list back to
        // one.
        GameRun.Frames(() => other.Union == null && UnionManager.Instance.theUinion.list_member.Count == 1);
        GameRun.Tap("AddTimeButton");
        GameRun.Frames(() => lgHaveUnionMsg.Ins.BossInfo.text == "Lv.1 x3");
        GameRun.Tap("BossButton");              // the union boss in the battle scene, until its time runs out
        GameRun.Frames(() => lgByUseBattleScene.inst && lgByUseBattleScene.inst.thisMapInfo.ID == UnionManager.Instance.FunbeBossId, 40);
        Assert.Equal(2, Me.BattleCount);
        // Timers are advanced by 180 so that the boss fight's time runs out and the result panel
        // opens.
        lgTimerMag.Instance.UpdataTimerList(180);
        GameRun.Frames(() => GameObject.Find("roleInfoGui/Panel_GameResult") != null, 40);
        xd_ui_newGameWin result = GameObject.Find("roleInfoGui/Panel_GameResult").GetComponent<xd_ui_newGameWin>();
        Assert.Equal("挑战结束", result.labTitle.text);
        Assert.Equal("", result.labStar.text);                          // no stage stars, the union coins the fight gave
        // The items line shows the union coins the server now holds for the player.
        Assert.Equal("公会币x" + Me.UnionCoin, result.labItems.text);
    }

    [Fact]
    public void UnionNamesRefusedAndAKickedMemberLosesTheUnion()
    {
        if (GameRun.Isolate()) return;
        // This account and its union are created before the game boots. The union is then already
        // in the join list when the game opens the union screen.
        var first = Other(20, out _);           // a union in the join list, above the one searched for
        first.Diamond = 500;
        // The create parameter is the name followed by comma-separated numbers and a trailing
        // comma.
        Assert.Equal(0, Ask(first, "union", "create", "先" + first.Id + ",1,1,1,"));
        Start();
        Grow(20, 600);
        var other = Other(20, out _);
        other.Diamond = 500;
        Assert.Equal(0, Ask(other, "union", "create", "旧" + other.Id + ",1,1,15,"));
        GameRun.Tap("Union");
        GameRun.Frames(() => lgUnionMsg.Ins != null);
        GameRun.Tap("CreateUnionButton");
        Assert.Equal("", Player.Command("type NameInputText 我是GM"));
        GameRun.Tap("ConfirmCreateButton");
        // A name containing the typed text is refused with the blocked-word notice.
        Notice("屏蔽字或者特殊符号");
        Assert.Equal("", Player.Command("type NameInputText 旧" + other.Id));
        GameRun.Tap("ConfirmCreateButton");
        GameRun.Tap("Notice8ConfirmButton");
        // Creating a union with the other's exact name is refused as a duplicate.
        Notice("公会名重复");
        GameRun.Tap("SearchUnionButton");
        Assert.Equal("", Player.Command("type UnionSearchId " + other.Union.Id));
        GameRun.Tap("SearchButton");
        GameRun.Frames(() => GameObject.Find("SearchUnionFather/UnionItemPrefab(Clone)") != null);
        GameRun.Tap("UnionItemPrefab(Clone)");  // as the README types it: the join list is hidden on the search page
        Notice("您已成功加入公会");
        GameRun.Tap("ConfirmButton");
        // Both accounts now point to the same union object on the server.
        Assert.Same(other.Union, Me.Union);
        Assert.Equal(0, Ask(other, "union", "kickout", Me.Id));
        Sync();
        // The kick is made by the other account, and the game learns of it only through Sync.
        Assert.Null(Me.Union);
        Assert.False(UnionManager.Instance.theUinion.is_join);
        GameRun.Tap("Union");                   // the join screen again, at the first tap
        GameRun.Frames(() => lgUnionMsg.Ins.JoinUnionPanel.activeInHierarchy);
    }

    [Fact]
    public void MomoCustomerServiceMessageReachesThePlatform()
    {
        if (GameRun.Isolate()) return;
        // The flag is set before Start, so the MOMO button exists once the game is running.
        GameConfig.Ins.is_momo = true;
        Start();
        GameRun.Tap("MomoButton");
        GameRun.Tap("PlayerServerButton");
        Assert.Equal("", Player.Command("type CustomServerInput 你好"));
        GameRun.Tap("CustomServerConfirmButton");
        // A platform message is the player id, the text and a trailing comma.
        string sent = Me.Id + ",你好,";
        // Platform messages arrive off the test's thread, so the list is locked while it is read.
        GameRun.Frames(() => { lock (GameRun.Server.PlatformMessages) return GameRun.Server.PlatformMessages.Contains(sent); });
        GameRun.Tap("ShareButton");                 // the screenshot, then its share
        GameRun.Frames(() => GameObject.Find("SharePicPanel") != null);
        Assert.Equal("", Player.Command("type SharePicInput 看"));
        GameRun.Tap("SharePicButton");
        // The share message carries the typed text and ends with the screenshot's file name.
        GameRun.Frames(() => { lock (GameRun.Server.PlatformMessages) return GameRun.Server.PlatformMessages.Any(m => m.StartsWith(Me.Id + ",看,") && m.EndsWith("_th2d.png")); });
    }
}
