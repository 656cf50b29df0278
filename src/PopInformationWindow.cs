/*
 * Holds the main screen's popup windows and opens them on request: union, settings, camp setup and
 * the gold-buying notice. Awake sets the static ins, hides every popup through re_login_game, and
 * wires the camp panel's CampFight button back to this object. Other code reaches these panels
 * through ins, for example the settings panel.
 */
using UnityEngine;
using App.GameFlags;
using Callbacks;

//弹出信息窗口: 玩家信息, 公会, 竞技场日志, 阵营, 设置, 买金币
public class PopInformationWindow : MonoBehaviour
{
	public static PopInformationWindow ins;

	public accInfoMgr AvatarInfo;
	public GameObject HaveUnionMsg;
	public GameObject UnionJoinMsg;
	public GameObject UnionFahter;
	public lgPvPLog PvpLog;
	public GameObject CampPanel;
	public GameObject SettingPanel;

	void Awake()
	{
		ins = this;
		re_login_game();
		UIButtonMessage fight = CampPanel.transform.Find("CampFight").gameObject.AddComponent<UIButtonMessage>();
		fight.target = gameObject;
		// UIButtonMessage calls the method by name, so CampFight must keep this exact name even
		// though it is private.
		fight.functionName = "CampFight";
	}

	//布阵界面的出战按钮
	void CampFight()
	{
		CampPanel.SetActive(false);
		Battle.CampGrid.Ins.StartFight();
	}

	public void ShowInitCamp()
	{
		CampPanel.SetActive(true);
	}

	//公会: 未加入时是加入/创建/搜索界面, 已加入时是公会界面 (主界面的 Union 按钮)
	public void ShowUnion()
	{
		UnionFahter.SetActive(true);
		UnionJoinMsg.SetActive(true);
		UnionJoinMsg.GetComponent<lgUnionMsg>().InitUnion();
	}

	//设置界面 (主界面的 Setting 按钮): 开着时再按一次关上
	public void ShowSetting()
	{
		// A second call while the panel is open closes it through UISettingMag.CloseUI, not by
		// deactivating it here.
		if (SettingPanel.activeSelf)
		{
			SettingPanel.GetComponent<UISettingMag>().CloseUI();
			return;
		}
		SettingPanel.SetActive(true);
		SettingPanel.GetComponent<UISettingMag>().OpenUI();
	}

	public void InitGoldPanel(int count, int cost, int maxTimes, int usedTimes, ActivationHandler callback)
	{
		// Forwards straight to the times notice with ChallengeType.none; the callback is whatever
		// the caller passes.
		NoticeMsg.Ins.CallTimesNoticeMsg(ChallengeType.none, "购买金币", count, cost, maxTimes, usedTimes, callback);
	}

	//关闭所有弹出窗口
	public void re_login_game()
	{
		AvatarInfo.gameObject.SetActive(false);
		HaveUnionMsg.SetActive(false);
		UnionJoinMsg.SetActive(false);
		UnionFahter.SetActive(false);
		PvpLog.gameObject.SetActive(false);
		CampPanel.SetActive(false);
		SettingPanel.SetActive(false);
	}
}
