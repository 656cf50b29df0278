/*
 * Keeps the client copy of the friend list and pending friend invites. One lazily created instance
 * holds the state: Load rebuilds both lists from the friend.init reply, the Apply methods take
 * server pushes, and the static (r, data, req) methods take request replies, reading the target id
 * from the first comma field of req.P. Request methods only forward to RequestApi, so local state
 * changes when the matching reply or push arrives. Most changes end in UpdateUI, which reports
 * count and limit through fnUpdateUI and has UIMag recheck. C clears state on relogin, and is_init
 * stays false until the next Load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using App.Babies;
using App.ServerConfig;
using Battle;
using BattleModel;
using Equipment;

namespace AiOrders
{
    /// 好友: 好友列表, 好友请求, 体力赠送/领取, 扩充上限
    /// friend.init 返回 {"friends":[好友], "invites":[WorldPlayer], "maxCount", "extendTimes", "staMax"}
    /// 好友 = WorldPlayer 数据 + "pullSta"(今日可领取次数), "sendSta"(今日已赠送次数)
    public class FriendManager
    {
        /// <summary>
        /// Created on first access to Ins or Instance and kept for the whole run; C resets its data
        /// instead of replacing the instance.
        /// </summary>
        static FriendManager ins;
        public static FriendManager Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = new FriendManager();
                }
                return ins;
            }
        }
        public static FriendManager Instance
        {
            get { return Ins; }
        }

        /// <summary>
        /// Friends keyed by world id, in insertion order; lookups are linear scans, and AddFriend
        /// keeps one entry per id by removing any old one first, which moves a re-added friend to
        /// the end.
        /// </summary>
        public List<KeyValuePair<int, FriendInfo>> dic_friends = new List<KeyValuePair<int, FriendInfo>>();
        /// <summary>
        /// Pending invites keyed by the inviter's world id, stored as the parsed WorldPlayer;
        /// AddInvite keeps one entry per id the same way.
        /// </summary>
        public List<KeyValuePair<int, EmployData>> dic_request_friend = new List<KeyValuePair<int, EmployData>>();
        /// <summary>
        /// Set only at the end of Load, after both lists and the limits are filled; C sets it back
        /// to false.
        /// </summary>
        public bool is_init;
        public int maxFriendCount;
        /// <summary>
        /// Extensions already bought, read from "extendTimes"; a successful extendMaxCount reply
        /// adds one, and GetExtendCost prices the next extension from it.
        /// </summary>
        public int thisExtendTimes;
        /// <summary>
        /// Taken from the friend limit config's max, or 0 when that config can't be found.
        /// </summary>
        public int extendTimesMax;
        public int maxFriendSentStaTimes;
        public UIFriendMag UIMag;
        /// <summary>
        /// Called with (friend count, friend limit) on each UpdateUI.
        /// </summary>
        public Action<int, int> fnUpdateUI;

        // 重新登录时清空
        public void C()
        {
            dic_friends.Clear();
            dic_request_friend.Clear();
            is_init = false;
            thisExtendTimes = 0;
        }

        FriendLimitConfig LimitConfig()
        {
            // Yields null both when the lookup returns nothing and when it returns something other
            // than a ShopConfig, since the as cast fails quietly.
            ShopConfig shop = ConfigHub.Ins.a(7) as ShopConfig;
            return shop == null ? null : shop.friendCfg;
        }

        public int GetMaxFriendCount()
        {
            return maxFriendCount;
        }

        public int B()
        {
            return GetMaxFriendCount();
        }

        public int GetExtendCost()
        {
            FriendLimitConfig cfg = LimitConfig();
            // Cost grows linearly with purchases: with baseValue 10, delta 5 and thisExtendTimes
            // 2, the next extension costs 10 + 5 * 3 = 25.
            return cfg.buyPrice.baseValue + cfg.buyPrice.delta * (thisExtendTimes + 1);
        }

        public bool B(int worldId)
        {
            return dic_friends.Exists(kv => kv.Key == worldId);
        }

        /// 能否加好友: 0 可以, 1 好友已满, 2 已是好友
        public int A(int worldId)
        {
            // The already-a-friend check comes first, so asking about an existing friend while the
            // list is full gives 2, not 1.
            if (B(worldId))
            {
                return 2;
            }
            if (dic_friends.Count >= GetMaxFriendCount())
            {
                return 1;
            }
            return 0;
        }

        /// 助战的人不是好友时按NPC处理
        public bool A(string worldId)
        {
            // Convert.ToInt32 turns a null string into 0 and throws on text that is not a number.
            return !B(Convert.ToInt32(worldId));
        }

        public void b(int worldId)
        {
            RequestApi.InviteFriend(worldId);
        }

        public void RequestAddFriend(int worldId)
        {
            RequestApi.InviteFriend(worldId);
        }

        public void C(int worldId)
        {
            RequestApi.DeleteFriend(worldId);
        }

        public void RequestExtendFriendLimit()
        {
            RequestApi.ExtendFriendLimit();
        }

        public void RefreshFriendData()
        {
            UpdateUI();
        }

        void UpdateUI()
        {
            if (fnUpdateUI != null)
            {
                fnUpdateUI(dic_friends.Count, GetMaxFriendCount());
            }
            if (UIMag != null)
            {
                UIMag.Check_Friend_Send_Power(false);
                UIMag.Check_Friend_Request(false);
            }
        }

        FriendInfo FindFriend(int worldId)
        {
            // Find returns a default pair when no key matches, and its Value is null, so callers
            // get null for an unknown id.
            return dic_friends.Find(x => x.Key == worldId).Value;
        }

        static FriendInfo ParseFriend(object data)
        {
            IDictionary dict = data as IDictionary;
            // Only player, world_uuid and heraldry are copied from the parsed WorldPlayer; the two
            // daily counters are read straight from the raw dictionary.
            WorldPlayer wp = ServerSyncHandlers.ParseWorldPlayer(dict);
            FriendInfo info = new FriendInfo();
            info.player = wp.player;
            info.world_uuid = wp.world_uuid;
            info.heraldry = wp.heraldry;
            info.thisDayLeftPullStaTimes = Convert.ToInt32(dict["pullSta"]);
            info.thisDaySendStaCount = Convert.ToInt32(dict["sendSta"]);
            return info;
        }

        void AddFriend(FriendInfo info)
        {
            dic_friends.RemoveAll(kv => kv.Key == info.world_uuid);
            dic_friends.Add(new KeyValuePair<int, FriendInfo>(info.world_uuid, info));
        }

        void AddInvite(object data)
        {
            WorldPlayer wp = ServerSyncHandlers.ParseWorldPlayer(data);
            dic_request_friend.RemoveAll(kv => kv.Key == wp.world_uuid);
            dic_request_friend.Add(new KeyValuePair<int, EmployData>(wp.world_uuid, wp));
        }

        public void Load(IDictionary data)
        {
            // Both lists are cleared first so a repeated init replaces the data rather than
            // merging into it.
            dic_friends.Clear();
            dic_request_friend.Clear();
            foreach (object f in List(data, "friends"))
            {
                AddFriend(ParseFriend(f));
            }
            foreach (object p in List(data, "invites"))
            {
                AddInvite(p);
            }
            maxFriendCount = Convert.ToInt32(data["maxCount"]);
            thisExtendTimes = Convert.ToInt32(data["extendTimes"]);
            maxFriendSentStaTimes = Convert.ToInt32(data["staMax"]);
            FriendLimitConfig cfg = LimitConfig();
            extendTimesMax = cfg == null ? 0 : cfg.max;
            // is_init is set before UpdateUI so callbacks fired from it already see the manager as
            // loaded.
            is_init = true;
            UpdateUI();
        }

        // 推送: 有人请求加好友 (WorldPlayer)
        public void ApplyFriendInvite(object data)
        {
            AddInvite(data);
            UpdateUI();
        }

        // 推送: 新好友 (好友数据)
        public void ApplyFriendAdd(object data)
        {
            AddFriend(ParseFriend(data));
            UpdateUI();
        }

        // 推送: 被好友删除 {"id"}
        public void ApplyFriendDelete(object data)
        {
            int id = Convert.ToInt32(((IDictionary)data)["id"]);
            dic_friends.RemoveAll(kv => kv.Key == id);
            UpdateUI();
        }

        // 推送: 好友送来体力 {"id", "pullSta"}
        public void ApplyFriendStatus(object data)
        {
            IDictionary dict = data as IDictionary;
            // A push for an id not in the list changes nothing, but the UI is still refreshed.
            FriendInfo info = FindFriend(Convert.ToInt32(dict["id"]));
            if (info != null)
            {
                info.thisDayLeftPullStaTimes = Convert.ToInt32(dict["pullSta"]);
            }
            UpdateUI();
        }

        static IList List(IDictionary d, string key)
        {
            // A missing key, or a value that is not a list, yields an empty list so Load can
            // iterate without checks.
            IList l = d.Contains(key) ? d[key] as IList : null;
            return l ?? new List<object>();
        }

        static int FirstParam(ServerRequest req)
        {
            // Takes the number before the first comma: P "1234,1" gives 1234, and P "1234" gives
            // 1234 as well.
            return Convert.ToInt32(req.P.Split(',')[0]);
        }

        static void Fail(string what, int r)
        {
            // Hides the loading indicator and logs the reply code; each caller decides whether to
            // show a notice or return.
            Loading.Ins.StopLoading();
            Debug.LogError("好友 " + what + " 失败: " + r);
        }

        // friend.init
        public static void a(int r, IDictionary data, ServerRequest req)
        {
            // On failure the lists and is_init are left as they were.
            if (r != 0)
            {
                Fail("init", r);
                return;
            }
            Ins.Load(data);
        }

        // friend.invite: 失败时提示 FI<code> (1 没有该玩家, 2 已是好友, 3 好友已满)
        public static void B(int r, IDictionary data, ServerRequest req)
        {
            Loading.Ins.StopLoading();
            if (r != 0)
            {
                Fail("invite", r);
                // The notice key is built from the code, so r = 3 gives "FI3"; a successful reply
                // changes no local state.
                NoticeMsg.Ins.CallNoticeMsg1Prefab("FI" + r);
            }
        }

        // friend.processInvitation "id,type" (1同意 2拒绝); 同意时返回 {"friend": 好友}
        public static void b(int r, IDictionary data, ServerRequest req)
        {
            Loading.Ins.StopLoading();
            int id = FirstParam(req);
            // The invite is removed before r is checked, so it leaves the pending list whether the
            // reply succeeds or fails.
            Ins.dic_request_friend.RemoveAll(kv => kv.Key == id);
            if (r != 0)
            {
                Fail("processInvitation", r);
            }
            else if (data != null && data.Contains("friend"))
            {
                // A friend is added only when the reply carries a "friend" entry; a refusal just
                // drops the invite.
                Ins.AddFriend(ParseFriend(data["friend"]));
            }
            Ins.UpdateUI();
        }

        // friend.delete
        public static void C(int r, IDictionary data, ServerRequest req)
        {
            if (r != 0)
            {
                Fail("delete", r);
                return;
            }
            int id = FirstParam(req);
            Ins.dic_friends.RemoveAll(kv => kv.Key == id);
            // The open friend panel, if there is one, drops the row itself before the counts are
            // refreshed.
            if (UIFriendMag.Instance != null)
            {
                UIFriendMag.Instance.DeleteFriendListItem(id);
            }
            Ins.UpdateUI();
        }

        // friend.presentSta: 赠送体力
        public static void c(int r, IDictionary data, ServerRequest req)
        {
            Loading.Ins.StopLoading();
            if (r != 0)
            {
                Fail("presentSta", r);
                return;
            }
            FriendInfo info = Ins.FindFriend(FirstParam(req));
            if (info != null)
            {
                // The sent count is raised locally only; the reply's data is not read.
                info.thisDaySendStaCount++;
            }
            Ins.UpdateUI();
        }

        // friend.receiveSta: 领取体力
        public static void D(int r, IDictionary data, ServerRequest req)
        {
            Loading.Ins.StopLoading();
            if (r != 0)
            {
                Fail("receiveSta", r);
                return;
            }
            FriendInfo info = Ins.FindFriend(FirstParam(req));
            // The remaining pulls are lowered only when above 0, so this counter never goes below
            // 0 here.
            if (info != null && info.thisDayLeftPullStaTimes > 0)
            {
                info.thisDayLeftPullStaTimes--;
            }
            Ins.UpdateUI();
        }

        // friend.extendMaxCount: 返回 {"maxCount"}; 失败时提示 FE<code> (1 已扩充到最大, 2 钻石不足)
        public static void d(int r, IDictionary data, ServerRequest req)
        {
            Loading.Ins.StopLoading();
            if (r != 0)
            {
                Fail("extendMaxCount", r);
                NoticeMsg.Ins.CallNoticeMsg1Prefab("FE" + r);
                return;
            }
            // The purchase count is raised locally while the new limit comes from the reply's
            // "maxCount", so the next GetExtendCost is one delta higher.
            Ins.thisExtendTimes++;
            Ins.maxFriendCount = Convert.ToInt32(data["maxCount"]);
            Ins.UpdateUI();
        }

        // friend.fight
        public static void E(int r, IDictionary data, ServerRequest req)
        {
            // A successful fight reply changes no friend state; only failures are handled.
            Loading.Ins.StopLoading();
            if (r != 0)
            {
                Fail("fight", r);
            }
        }
    }
}
