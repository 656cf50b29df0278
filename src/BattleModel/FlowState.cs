using System.Collections;
using UnityEngine;
using App.GameFlags;
using App.Babies;
using Attributes;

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
		}

		static void Done(int r, ServerRequest req)
		{
			Loading.Ins.StopLoading();
			if (r != 0)
			{
				Debug.LogError(req.M + "." + req.aji + " (" + req.P + ") r: " + r);
			}
		}

		// Equip.lvlUp / qltUp (本地已先升级)
		public static void A(int r, IDictionary d, ServerRequest req)
		{
			Done(r, req);
		}

		// Skill.lvlup (本地已先升级)
		public static void a(int r, IDictionary d, ServerRequest req)
		{
			Done(r, req);
		}

		// Skill.qltUp: P = 技能位置 (从 1 起)
		public static void B(int r, IDictionary d, ServerRequest req)
		{
			Done(r, req);
			if (r != 0)
			{
				return;
			}
			MainRole me = PlayerManager.Ins.theMe;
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
			Loading.Ins.StopLoading();
			if (r != 0)
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab("MS" + r);
			}
			js_map_start start = new js_map_start();
			start.r = r;
			LevelManager lm = LevelManager.Ins;
			if (lm.Obj_DungeonMag != null && !string.IsNullOrEmpty(lm.MapStartCallFun))
			{
				lm.Obj_DungeonMag.SendMessage(lm.MapStartCallFun, start);
			}
		}

		// Map.over / map.hangingOver / map.geiwojiagongzi
		public static void d(int r, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}

		// 发送 Map.over 之前
		public void A()
		{
			throw new System.NotImplementedException();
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
