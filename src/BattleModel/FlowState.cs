/*
 * Static reply handlers for server requests; each receives the result code, the reply data and the
 * original request. Most call Done to stop the loading indicator and log failures, then show a
 * notice or undo a change the client made before sending. The singleton instance only holds the
 * hero level that A captures before a map result request, which d then copies into the result.
 */
using System.Collections;
using UnityEngine;
using App.GameFlags;
using App.Babies;
using Attributes;
using Equipment;

namespace BattleModel
{
	// 玩家装备/技能/英雄/副本请求的应答处理
	public class FlowState
	{
		static FlowState ins;
		public static FlowState Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new FlowState();
				}
				return ins;
			}
		}

		// 公告应答的接收者 (lgBulletinMag)
		public static GameObject bulletinobj;
		public static string cb_fun = string.Empty;

		// 进入游戏服 (User/login 应答之后)
		public static void OnEnterGameServer(int r, string text)
		{
			if (r != 0)
			{
				return;
			}
			PlayerManager.Ins.login();
			PlayerManager.Ins.checkLoginTime(true);
			//进入游戏服后看公告 (一天一次)
			GameObject bulletin = NoticeMsg.Ins.transform.Find("Bulletin").gameObject;
			bulletin.SetActive(true);
			bulletin.GetComponent<lgBulletinMag>().IniBulletin();
		}

		static void Done(int r, ServerRequest req)
		{
			Loading.Ins.StopLoading();
			if (r != 0)
			{
				// The failure goes to the log only, with the request's fields and code; nothing is
				// shown to the player from here.
				Debug.LogError(req.M + "." + req.aji + " (" + req.P + ") r: " + r);
			}
		}

		// Equip.lvlUp / qltUp (本地已先升级): 1 不低于主角等级, 2 金币, 3 材料, 4 已最高品质
		public static void A(int r, IDictionary d, ServerRequest req)
		{
			Done(r, req);
			if (r != 0)
			{
				// Codes 1 and 4 map to fixed notices; any other code picks between two notices
				// depending on whether the request was lvlUp.
				NoticeMsg.Ins.CallNoticeMsg1Prefab(r == 1 ? "BF3" : r == 4 ? "DT1" : req.aji == "lvlUp" ? "BF2" : "BF4");
			}
		}

		// 技能升级被拒的提示, 下标为应答码: 等级 (2 不低于主角等级, 3 金币, 4 技能点) / 品质 (3 材料, 5 已最高)
		static readonly string[] lvlRefused = { "", "", "AC1", "HC6", "SkillNoJnd" };
		static readonly string[] qltRefused = { "", "", "", "BF4", "", "DT1" };

		// Skill.lvlup: P = 技能位置 (从 0 起), 1 等级 | 2 品质 (本地已先升级, 被拒则退回)
		public static void a(int r, IDictionary d, ServerRequest req)
		{
			Done(r, req);
			// P is read as "index,kind"; for example, "2,1" is a level upgrade of the skill at
			// list_skill[2].
			string[] p = req.P.Split(',');
			if (r != 0)
			{
				SkillData skill = PlayerManager.Ins.theMe.list_skill[int.Parse(p[0])];
				if (p[1] == "1")
				{
					// Rolls back the local upgrade by lowering the level, or below the quality, by
					// one.
					skill.setLvl(skill.quality, skill.lvl - 1);
				}
				else
				{
					skill.setLvl(skill.quality - 1, skill.lvl);
				}
				// The reply code indexes the array for that kind; for example, a refused level
				// upgrade with r 3 shows HC6.
				NoticeMsg.Ins.CallNoticeMsg1Prefab((p[1] == "1" ? lvlRefused : qltRefused)[r]);
			}
			// The skill list is refreshed on success and on failure, but only when the panel
			// exists.
			if (SkillPanel.Ins != null)
			{
				SkillPanel.Ins.RefreshSkillList();
			}
		}

		// Skill.qltUp: P = 技能位置 (从 1 起)
		public static void B(int r, IDictionary d, ServerRequest req)
		{
			Done(r, req);
			if (r != 0)
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab(qltRefused[r]);
				return;
			}
			MainRole me = PlayerManager.Ins.theMe;
			// P counts from 1 here, so P "1" updates list_skill[0]. Unlike a, the quality rises
			// only after the server accepts.
			SkillData skill = me.list_skill[int.Parse(req.P) - 1];
			skill.setLvl(skill.quality + 1, skill.lvl);
			me.RefreshUI();
			GameEvents.Dispatch(GameEvents.ME_SKILL_UPDATE);
		}

		// Player.addExp
		public static void C(int r, IDictionary d, ServerRequest req)
		{
			Done(r, req);
		}

		// Map.start: 结果交给 LevelManager 记下的副本界面; 被拒时提示 MS<r> (1 无此关卡, 2 体力不足, 3 等级不足, 4 今日次数已用完)
		public static void c(int r, IDictionary d, ServerRequest req)
		{
			// This handler skips Done, so a refusal shows a notice but is not logged.
			Loading.Ins.StopLoading();
			if (r != 0)
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab("MS" + r);
			}
			// The dungeon screen receives a result with r set even when the request was refused.
			js_map_start start = new js_map_start();
			start.r = r;
			LevelManager lm = LevelManager.Ins;
			if (lm.Obj_DungeonMag != null && !string.IsNullOrEmpty(lm.MapStartCallFun))
			{
				lm.Obj_DungeonMag.SendMessage(lm.MapStartCallFun, start);
			}
		}

		// Map.over / map.hangingOver / map.geiwojiagongzi: {"star":该关星数,"rwd":奖励} (数值已由同步消息记入);
		// 结算交给战斗场景的结算框, 扫荡的交给扫荡界面
		public static void d(int r, IDictionary data, ServerRequest req)
		{
			Done(r, req);
			js_map_over over = new js_map_over();
			over.r = r;
			if (r == 0)
			{
				// The star count is stored under the map recorded as fight_map.
				LevelManager.Ins.dic_star[LevelManager.Ins.fight_map.ID] = System.Convert.ToInt32(data["star"]);
				RewardBundle reward = ServerSyncHandlers.ParseBattleResult(data["rwd"]);
				ServerSyncHandlers.FillMapOverFromPlayer(ref over, reward, r);
				// Entry 0 is taken as a copy, given the saved starting level and this fight's
				// experience, then written back at index 0.
				js_map_over_role_detail me = over.data.gain.battleHeroList[0];
				me.lvFrom = Ins.lvFrom;
				me.thisExp = reward.exp;
				over.data.gain.battleHeroList[0] = me;
			}
			// Any request other than over goes to the sweep result screen; over goes to the battle
			// dialog, victory when r is 0 and failure otherwise, but only if the battle UI exists.
			if (req.aji != "over")
			{
				LevelManager.Ins.Obj_DungeonMag.GetComponent<UIDungeonMag>().UIDuHarvestMagCS.CB_HarvestResult(over);
			}
			else if (xdBattleUIMgr.Inst && r == 0)
			{
				xdBattleUIMgr.Inst.setVictroyDialog(over.data.gain);
			}
			else if (xdBattleUIMgr.Inst)
			{
				xdBattleUIMgr.Inst.setFaildDialog(r);
			}
		}

		// 发送 Map.over (或扫荡) 之前: 记下主角等级, 结算显示升级
		int lvFrom;
		/// <summary>
		/// Stored on the singleton so the static handler d can read it through Ins.
		/// </summary>
		public void A()
		{
			lvFrom = PlayerManager.Ins.theMe.lvl;
		}

		// hero.changeStatus (出战)
		public static void E(int r, IDictionary d, ServerRequest req)
		{
			Done(r, req);
		}

		// hero.changeStatus (锁定)
		public static void e(int r, IDictionary d, ServerRequest req)
		{
			Done(r, req);
		}

		// hero.changeStatus (解锁)
		public static void F(int r, IDictionary d, ServerRequest req)
		{
			Done(r, req);
		}

		// hero.qltUp (本地已先进阶)
		public static void f(int r, IDictionary d, ServerRequest req)
		{
			Done(r, req);
		}

		// skill.assistantQltUp
		public static void g(int r, IDictionary d, ServerRequest req)
		{
			Done(r, req);
		}
	}
}
