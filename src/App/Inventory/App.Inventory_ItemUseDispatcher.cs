/*
 * Routes item use by the template's using_type through a handler dictionary that is filled once,
 * when the singleton is created. useItem looks up and runs the handler. The class also checks use
 * conditions and baby experience limits, computing experience totals from the RoleConfigStore
 * level table. Some handlers add a player resource locally and show a notice, while UseFightItem
 * and UseBuffItem send a RequestApi use request behind the loading indicator. BackpackManager's
 * result handlers call ShowGainNotice and ShowRewardNotice to report gains.
 */
using System.Collections.Generic;
using UnityEngine;
using Attributes;
using BattleModel;
using Battle;
using App.GameFlags;
using Callbacks;
using Equipment;
using App.Babies;

namespace App.Inventory
{
	public class ItemUseDispatcher {
		private static ItemUseDispatcher instance;
		
		public ItemUseDispatcher () {}
		
		public static ItemUseDispatcher Instance {
			get {
				if (instance == null)
				{
					instance = new ItemUseDispatcher ();
					// Registration runs only here, on creation; calling RegisterHandlers again
					// would throw, because Dictionary.Add rejects keys that already exist.
					instance.RegisterHandlers ();
				}
				return instance;
			}
		}

		/// <summary>
		/// Keyed by the template's using_type cast to int, as useItem reads it.
		/// </summary>
		private Dictionary<int, FilteredHandler> itemDic = new Dictionary<int, FilteredHandler>();

		public void RegisterHandlers () {
			itemDic.Add (6, new FilteredHandler(UseExpCard));
			itemDic.Add (9, new FilteredHandler(UseNothingAlt));
			itemDic.Add (12, new FilteredHandler(UseNothing));
			itemDic.Add (2, new FilteredHandler(UseFightItem));
			itemDic.Add (3, new FilteredHandler(UseFightItem));
			itemDic.Add (4, new FilteredHandler(UseFightItem));
			itemDic.Add (5, new FilteredHandler(UseFightItem));
			itemDic.Add (7, new FilteredHandler(UseFightItem));
			itemDic.Add (15, new FilteredHandler(UseFightItem));
			itemDic.Add (14, new FilteredHandler(UseFightItem));
			itemDic.Add (8, new FilteredHandler(UseFightItem));
			itemDic.Add (16, new FilteredHandler(UseBuffItem));  			
        }

		// 使用道具前条件
		public int CheckUseCondition(ItemEntry item_data, string tech)
		{
			MainRole theMe = PlayerManager.Ins.theMe;
			int limit_param = (int)item_data.itemRef.limit_param;
			// Returns 0 when use is allowed, 9 when the user-type rule fails, or the condition
			// type itself for the other failing checks. For iuc_user_type, limit_param 1 requires
			// tech "0" and limit_param 2 requires any other value; any other limit_param falls
			// through and ends at 0.
			if (ItemTypes.UseConditionType.iuc_user_type == item_data.itemRef.condition_type)
			{
				if (limit_param == 1)
				{
					if (tech != "0")
					{
						return 9;
					}
					
					return 0;
				}
				
				if (limit_param == 2) /// 技术
				{
					if (tech == "0") // 技术
					{
						return 9;
					}
					
					return 0;
				}
			}
			
			if (ItemTypes.UseConditionType.MeLevel == item_data.itemRef.condition_type)
			{
				// Fails when the required level is above the player's, e.g. limit 20 at level 18.
				if (limit_param > theMe.lvl)
				{
					return (int)item_data.itemRef.condition_type;
				}
            }
            else if (ItemTypes.UseConditionType.iuc_skill_lvl == item_data.itemRef.condition_type)
			{
				Debug.LogError ("未实现该道具实现");
				return (int)item_data.itemRef.condition_type;
			}
			else if (ItemTypes.UseConditionType.iuc_power == item_data.itemRef.condition_type)
			{
				// Fails only when stamina is already at or above its maximum.
				if (theMe.sta >= theMe.maxStaCount)
				{
					return (int)item_data.itemRef.condition_type;
				}
			}

			return 0;
		}

        public int CheckExpBall(HeroData body_item, ItemEntry item_data, int id)
        {            
            int all_exp = 0; // 宝宝当前经验总值
            int old_all_exp = 0; // 宝宝经验上限

            int body_lvl = body_item.lvl;
            // all_exp sums level costs 0 to lvl-1 plus current exp; old_all_exp sums levels 1
            // through the player's level.
            for (int i = 0; i < body_item.lvl; i++)
            {
                all_exp = all_exp + RoleConfigStore.Instance.GetLevelExp(i);
            }

            for (int i = 1, imax = PlayerManager.Ins.theMe.lvl; i <= imax; i++)
            {
                old_all_exp = old_all_exp + RoleConfigStore.Instance.GetLevelExp(i);
            }

            all_exp = all_exp + body_item.exp;
			MainRole theMe = PlayerManager.Ins.theMe;
            int theMe_lvl = theMe.lvl;

            if (ItemTypes.UseType.iut_exp_ball == item_data.itemRef.using_type)
            { 
                
                int remain_exp = GetRemainingExp(body_lvl, theMe_lvl, body_item.exp);
                // id multiplies using_param here, acting as the use count.
                int this_exp = (int)item_data.itemRef.using_param * id;

                if (remain_exp < 0)
                {
                    Debug.LogError("查询宝宝升级经验错误");
                    return -1;
                }

                // -1 means the remaining amount came back negative. -2 means the card gives more
                // than is left while the total sits exactly one below the player-level sum. Other
                // use types return 0.
                if ((this_exp > remain_exp) && (all_exp == old_all_exp - 1))
                {
                    return -2;
                }
            }

            return 0;
        }

        private int GetRemainingExp(int body_lvl, int the_man_lvl, int body_exp_have)
        {
            // Three cases. Equal levels give that level's cost minus current exp. A baby above the
            // player gives -1. Otherwise the costs from the baby's level through the player's
            // level are summed and current exp is subtracted, e.g. baby 3 and player 5 give
            // cost(3)+cost(4)+cost(5)-exp.
            if (body_lvl == the_man_lvl) /// 宝宝等级 == 玩家等级
            {
                int body_need_all = RoleConfigStore.Instance.GetLevelExp(body_lvl);
                int body_remain_exp = body_need_all - body_exp_have;
                return body_remain_exp;
            }
            else if (body_lvl > the_man_lvl) /// 宝宝升级时候, 等级会先 -1, 这里不执行升级过程. 宝宝等级会在宝宝等级+1时候先变成升级前的等级
            {
                return -1;
            }
            int body_ge_skill_exp_remain = 0;
            for (int i = body_lvl; i <= the_man_lvl; i++) /// 宝宝等级 < 玩家等级
            {
                body_ge_skill_exp_remain = body_ge_skill_exp_remain + RoleConfigStore.Instance.GetLevelExp(i);
            }


            body_ge_skill_exp_remain = body_ge_skill_exp_remain - body_exp_have;

            return body_ge_skill_exp_remain;
        }

        // 资源物品
        public int useItem(int err, ItemEntry item, int count) {
			FilteredHandler task;
			int id = (int)item.itemRef.using_type;
			// TryGetValue leaves task null for an unregistered type, which gives -1. Otherwise the
			// handler runs, its own return value is discarded and the result is 0.
			itemDic.TryGetValue (id, out task);

			if (task == null) {
                Debug.LogError("客户端未实现该道具：  " + item.itemRef.Id);
				return -1;
			}
			
			// err goes in as the handler's first argument, which UseExpCard uses as the baby
			// index.
			task (err, item, count);
			return 0;
		}

        // 获取奖励item显示
        public void ShowRewardNotice(RewardBundle rwd) {
            string[] paramList2 = new string[] { string.Empty };
            // UIIndexPanelLogic turns the bundle into text, shown as the only CF6 parameter.
            paramList2[0] = UIIndexPanelLogic.Ins.GetRewardItemStr(rwd);
            NoticeMsg.Ins.CallNoticeMsg2Prefab("CF6", paramList2);
        }

		public void ShowGainNotice(int id, int count)
		{
			ItemTemplate items = ItemCatalog.Instance.GetItem (id);
			// The shown amount is using_param times count; use types not listed below show
			// nothing.
			int rewardcount = (int)items.using_param;
			rewardcount *= count;

			string[] paramList = new string[] { string.Empty };
			paramList [0] = rewardcount.ToString();

			switch (items.using_type) 
			{
			case ItemTypes.UseType.iut_exp_card:
				{
					NoticeMsg.Ins.CallNoticeMsg2Prefab("DT60", paramList);
				}
				break;
				
			case ItemTypes.UseType.iut_diamand:
				{
					NoticeMsg.Ins.CallNoticeMsg2Prefab("DT58", paramList);
				}
				break;
				
			case ItemTypes.UseType.iut_coin:
				{
					NoticeMsg.Ins.CallNoticeMsg2Prefab("DT57", paramList);
				}
				break;
				
			case ItemTypes.UseType.iut_power:
				{
					NoticeMsg.Ins.CallNoticeMsg2Prefab("DT59", paramList);
				}
				break;
				
			case ItemTypes.UseType.iut_hero_token:
				{
					NoticeMsg.Ins.CallNoticeMsg2Prefab("DT61", paramList);
				}
				break;
				
			case ItemTypes.UseType.Jnd:
				{
					NoticeMsg.Ins.CallNoticeMsg2Prefab("DT107", paramList);
				}
				break;
				
			case ItemTypes.UseType.iut_merit:
				{
					NoticeMsg.Ins.CallNoticeMsg2Prefab("DT56", paramList);
				}
				break;
			}
        }

        // 经验道具
        public int UseExpCard(int id, ItemEntry item, int count) {
            int body_uuid = 0;
            // The first argument selects the baby; if none is found, nothing is added and -1 is
            // returned.
            var we = App.Babies.BabyPackManager.Ins.FindBabyWithIndex (id, ref body_uuid);

            if (we == null)
            {
				Debug.LogError ("使用道具未发现宝宝");
				return -1;
            }

            int all_exp = 0; // 宝宝经验上限
            int old_all_exp = 0; // 宝宝当前经验总值

            for (int i = 0; i < we.lvl; i++)
            {
                old_all_exp = old_all_exp + RoleConfigStore.Instance.GetLevelExp(i);
            }
            
            for (int i = 1, imax = PlayerManager.Ins.theMe.lvl; i <= imax; i++)
            {
                all_exp = all_exp + RoleConfigStore.Instance.GetLevelExp(i);
            }

            old_all_exp = old_all_exp + we.exp;

            ItemEntry item_data = item;

			MainRole theMe = PlayerManager.Ins.theMe;
			int theMe_lvl = theMe.lvl;
			int remain_exp = GetRemainingExp(we.lvl, theMe_lvl, we.exp);
			int this_exp = (int)item_data.itemRef.using_param * count;

            int res_exp = 0;
            
            // Caps the gain so the total stops one below the sum for the player's level. Example:
            // level sum 1000, current total 900 and a card worth more than what remains give
            // res_exp 99, ending at 999. Otherwise using_param times count is added in full.
            if ((this_exp > remain_exp) && (old_all_exp != all_exp - 1))
            {
                res_exp = all_exp - old_all_exp - 1;
            }
            else
            {
                res_exp = (int)item.itemRef.using_param;
                res_exp *= count;
            }

			return we.addExp(res_exp);
        }

		public int UseDiamond(int err, ItemEntry item, int count)
		{
			MainRole theMe = PlayerManager.Ins.theMe;
			// This and the next five handlers share one pattern: using_param times count is added
			// to one player resource, or to player exp, and the amount is shown in a notice.
			int addCount = (int)item.itemRef.using_param;
			addCount *= count;

			theMe.AddResource ((int)ItemTypes.ResourceItemId.ii_diamond, addCount);

			string[] paramList = new string[] { string.Empty };
			paramList [0] = addCount.ToString();
			NoticeMsg.Ins.CallNoticeMsg2Prefab("DT58", paramList);

			return 0;
		}

		public int UseCoin(int err, ItemEntry item, int count)
		{
			MainRole theMe = PlayerManager.Ins.theMe;
			int addCount = (int)item.itemRef.using_param;
			addCount *= count;
			
			theMe.AddResource ((int)ItemTypes.ResourceItemId.ii_coin, addCount);

			string[] paramList = new string[] { string.Empty };
			paramList [0] = addCount.ToString();
			NoticeMsg.Ins.CallNoticeMsg2Prefab("DT57", paramList);

			return 0;
		}

		public int UsePower(int err, ItemEntry item, int count)
		{
			MainRole theMe = PlayerManager.Ins.theMe;
			int addCount = (int)item.itemRef.using_param;
			addCount *= count;
			
			theMe.AddResource ((int)ItemTypes.ResourceItemId.Sta, addCount);

			string[] paramList = new string[] { string.Empty };
			paramList [0] = addCount.ToString();
			NoticeMsg.Ins.CallNoticeMsg2Prefab("DT59", paramList);
			
			return 0;
		}

		public int UseExpItem(int err, ItemEntry item, int count)
		{
			MainRole theMe = PlayerManager.Ins.theMe;
			int addCount = (int)item.itemRef.using_param;
			addCount *= count;
			
			theMe.addExp (addCount);
			string[] paramList = new string[] { string.Empty };
			paramList [0] = addCount.ToString();
			NoticeMsg.Ins.CallNoticeMsg2Prefab("DT60", paramList);

			return 0;
		}

		public int UseHeroToken(string tech, ItemEntry item, int count)
		{
			MainRole theMe = PlayerManager.Ins.theMe;
			int addCount = (int)item.itemRef.using_param;
			addCount *= count;
			
			theMe.AddResource ((int)ItemTypes.ResourceItemId.ii_repute, addCount);
			string[] paramList = new string[] { string.Empty };
			paramList [0] = addCount.ToString();
			NoticeMsg.Ins.CallNoticeMsg2Prefab("DT61", paramList);
			return 0;
		}

		public int UseMerit(int err, ItemEntry item, int count)
		{
			MainRole theMe = PlayerManager.Ins.theMe;
			int addCount = (int)item.itemRef.using_param;
			addCount *= count;

			theMe.AddResource((int)ItemTypes.ResourceItemId.ii_merit, addCount);
			string[] paramList = new string[] { string.Empty };
			paramList [0] = addCount.ToString();
			NoticeMsg.Ins.CallNoticeMsg2Prefab("DT56", paramList);
			return 0;
		}

		public int UseNothing(int err, ItemEntry item, int count)
		{
			return 0;
		}

		public int UseNothingAlt(int err, ItemEntry item, int count)
		{
			return 0;
		}

		public int UseFightItem(int err, ItemEntry item, int count)
		{
			// Changes nothing locally: it starts the loading indicator, sends the quick-use
			// request with tech "0" and returns 0 without waiting for a reply.
			Loading.Ins.StartLoading ();
			RequestApi.UseItemQuick ("0", item.itemRef.Id, count);
			return 0;
		}

		public int UseBuffItem(int err, ItemEntry item, int count)
		{
			// Same flow as UseFightItem, but it sends the activity-item request.
			Loading.Ins.StartLoading ();
			RequestApi.UseActivityItem("0", item.itemRef.Id, count);
			return 0;
		}
	}
}
