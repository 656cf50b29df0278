using UnityEngine;
using App.Babies;
using Battle;

//战斗结算面板 (胜利/失败/PK)
public class xd_ui_newGameWin : MonoBehaviour
{
	public static xd_ui_newGameWin getLogic(GameObject o)
	{
		return o.GetComponent<xd_ui_newGameWin>();
	}

	public void refreshInfo(js_map_gain gain)
	{
		throw new System.NotImplementedException();
	}

	public void refreshInfoDKP(js_map_gain gain)
	{
		throw new System.NotImplementedException();
	}

	public void refreshInfoFail(int errorCode)
	{
		throw new System.NotImplementedException();
	}

	public void refreshInfoPk(PvpResultInfo info, bool showWinDialog)
	{
		throw new System.NotImplementedException();
	}
}
