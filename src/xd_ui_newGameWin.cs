/*
 * Fills the battle result panel's five labels for a win, a guild dungeon run, a loss or a PK
 * result; each refresh method writes every label, and refreshInfoDKP reuses refreshInfo before
 * replacing the title and item text.
 */
using UnityEngine;
using System.Collections.Generic;
using App.Babies;
using App.Inventory;
using Battle;
using BattleModel;

//战斗结算面板 (胜利/失败/PK)
public class xd_ui_newGameWin : MonoBehaviour
{
	public UILabel labTitle;
	public UILabel labStar;
	public UILabel labCoin;
	public UILabel labExp;
	public UILabel labItems;

	public static xd_ui_newGameWin getLogic(GameObject o)
	{
		return o.GetComponent<xd_ui_newGameWin>();
	}

	//胜利: 星数, 金币, 经验和得到的物品
	public void refreshInfo(js_map_gain gain)
	{
		labTitle.text = "胜利";
		labStar.text = LevelManager.Ins.fight_map != null && lgByUseBattleScene.inst && lgByUseBattleScene.inst.NowDUType == Battle2.BattleModeKind.Normal ? LevelManager.Ins.B(LevelManager.Ins.fight_map.ID) + "星" : string.Empty;	//星数只属于副本关卡
		labCoin.text = gain.coin.ToString();
		// Experience comes from the first battle hero only, and shows 0 when the list is empty.
		labExp.text = gain.battleHeroList.Count > 0 ? gain.battleHeroList[0].thisExp.ToString() : "0";
		List<string> items = new List<string>();
		if (gain.repute > 0) items.Add(LocalizedStrings.Instance.repute + "x" + gain.repute);	//战场: 荣誉
		foreach (ItemSlot<ItemEntry> it in gain.itemList) items.Add(it.item_data.itemRef.name + "x" + it.count);
		foreach (ItemSlot<RuneConfig> it in gain.itemResourceList) items.Add(it.item_data.name + "x" + it.count);
		// Entries join with commas as name, "x" and count, e.g. a repute of 50 and two potions
		// give "<repute>x50,Potionx2".
		labItems.text = string.Join(",", items.ToArray());
	}

	//公会副本: 输出的伤害换来的奖励
	public void refreshInfoDKP(js_map_gain gain)
	{
		refreshInfo(gain);
		labTitle.text = "挑战结束";
		labItems.text = "公会币x" + gain.unionCoin;
	}

	//失败 (errorCode 为服务器的错误码, -1 为战斗失败)
	public void refreshInfoFail(int errorCode)
	{
		// Only a TimeEnd of exactly 1 on an existing scene gives the time-out title.
		labTitle.text = lgByUseBattleScene.inst && lgByUseBattleScene.inst.TimeEnd == 1 ? "失败: 时间到" : "失败";
		// The chained assignment blanks the other four labels so nothing from an earlier result
		// stays visible.
		labStar.text = labCoin.text = labExp.text = labItems.text = string.Empty;
	}

	//PK 结果
	public void refreshInfoPk(PvpResultInfo info, bool showWinDialog)
	{
		labTitle.text = showWinDialog ? "胜利" : "失败";
		labStar.text = LocalizedStrings.Instance.Paiming + info.thisRank;	//竞技场: 排名, 金币和功勋
		labCoin.text = info.reward.coin.ToString();
		labExp.text = info.reward.exp.ToString();
		labItems.text = "功勋x" + info.reward.merit;
	}
}
