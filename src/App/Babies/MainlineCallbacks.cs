/*
 * Caches task and ranking pushes from the server in a singleton and handles replies to task
 * requests. Mainline and daily pushes replace their lists and dispatch REWARD_UPDATE. Login,
 * recharge, rank and sync pushes are stored as raw objects without an event. B counts claimable
 * tasks across both lists. The static reply handlers all go through OnReceive.
 */
using System;
using System.Collections;
using App.GameFlags;
using BattleModel;
using UnityEngine;

namespace App.Babies
{
    /// 任务进度推送 (daily, mainline, login, recharge, arenaRank, bfRank, syncStr) 和领取任务奖励的回调.
    /// daily / mainline 推送: [{"id","progress","status"}], status 0 进行中, 1 可领取, 2 已领取
    public class MainlineCallbacks
    {
        static MainlineCallbacks ins;
        public static MainlineCallbacks Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = new MainlineCallbacks();
                }
                return ins;
            }
        }
        public static MainlineCallbacks Instance
        {
            get { return Ins; }
        }

        public IList list_mainline;
        public IList list_daily;
        public object login;
        public object recharge;
        public object arenaRank;
        public object bfRank;
        public object syncStr;

        public void ApplyMainline(object data)
        {
            // Data that is not a list becomes null, which CountClaimable treats as empty.
            list_mainline = data as IList;
            GameEvents.Dispatch(GameEvents.REWARD_UPDATE);
        }

        public void ApplyDaily(object data)
        {
            list_daily = data as IList;
            GameEvents.Dispatch(GameEvents.REWARD_UPDATE);
        }

        public void ApplyLogin(object data)
        {
            login = data;
        }

        public void ApplyRecharge(object data)
        {
            recharge = data;
        }

        public void ApplyArenaRank(object data)
        {
            arenaRank = data;
        }

        public void ApplyBattleFieldRank(object data)
        {
            bfRank = data;
        }

        public void ApplySyncStr(object data)
        {
            syncStr = data;
        }

        /// 可领取的任务奖励数
        public int B()
        {
            // Example: mainline statuses 1,0,1 and daily statuses 2,1 give 2+1 = 3.
            return CountClaimable(list_mainline) + CountClaimable(list_daily);
        }

        static int CountClaimable(IList list)
        {
            int n = 0;
            if (list != null)
            {
                foreach (IDictionary task in list)
                {
                    // Convert.ToInt32 accepts boxed numbers of other widths as well as numeric
                    // strings.
                    if (Convert.ToInt32(task["status"]) == 1)
                    {
                        n++;
                    }
                }
            }
            return n;
        }

        // 失败时提示 RW<code> (1 任务未完成, 2 奖励已领取, 3 钻石不足); 任务与奖励随推送到达
        public static void OnReceive(int r, IDictionary data, ServerRequest req)
        {
            // The loading indicator is stopped on both success and failure.
            Loading.Ins.StopLoading();
            if (r != 0)
            {
                // For example, r = 2 shows the notice keyed "RW2". On success nothing else is
                // done.
                NoticeMsg.Ins.CallNoticeMsg1Prefab("RW" + r);
            }
        }

        // 领取任务奖励
        public static void d(int r, IDictionary data, ServerRequest req)
        {
            OnReceive(r, data, req);
        }

        // 立即完成
        public static void E(int r, IDictionary data, ServerRequest req)
        {
            OnReceive(r, data, req);
        }

        // 刷新
        public static void e(int r, IDictionary data, ServerRequest req)
        {
            OnReceive(r, data, req);
        }
    }
}
