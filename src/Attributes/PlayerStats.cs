/*
 * Singleton holding three integer settings and the reply handler for skill level-up requests; the
 * troop variant b reuses the same handler.
 */
using System.Collections;
using BattleModel;

namespace Attributes
{
	// 技能点(sp)恢复参数
	public class PlayerStats
	{
		static PlayerStats ins;
		public static PlayerStats Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new PlayerStats();
				}
				return ins;
			}
		}

		public int ap_max;
		public int sp_reflash_time;
		public int sp_update_time;

		// troop.skillUp (主角): P = 0|realId,技能id,原等级,新等级; 应答 lvl 为升级后的等级;
		// 失败时提示 TS<code> (1 没有该技能, 2 金币不足, 3 超过英雄等级)
		public static void B(int code, IDictionary data, ServerRequest req)
		{
			Loading.Ins.StopLoading();
			if (code != 0)
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab("TS" + code);
				return;
			}
			// The owner and skill are found from the first two request parameters, so both must
			// exist locally or this throws; the stored quality is kept and only the level comes
			// from the reply.
			string[] p = req.P.Split(',');
			SkillData skill = App.Babies.BabyPackManager.Ins.FindBabyByRealId(System.Convert.ToInt32(p[0])).GetSkill(System.Convert.ToInt32(p[1]));
			skill.Callbackrefdata(skill.quality, System.Convert.ToInt32(data["lvl"]));
		}

		// troop.skillUp (兵团)
		public static void b(int code, IDictionary data, ServerRequest req)
		{
			B(code, data, req);
		}
	}
}
