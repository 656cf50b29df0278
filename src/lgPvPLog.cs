/*
 * Opens the arena log window and fills its label with one line per record from ArenaCallbacks.
 * fightResult 1 counts as a win, and any other value as a loss.
 */
using UnityEngine;

//竞技场战斗日志窗口
public class lgPvPLog : MonoBehaviour
{
	public void InitLgPvPLog()
	{
		gameObject.SetActive(true);
		ShowLog();
	}

	public UILabel LogLabel;

	//每场一行: 对手, 胜负
	public void ShowLog()
	{
		System.Text.StringBuilder text = new System.Text.StringBuilder();
		foreach (Battle.FightRecord log in Battle.ArenaCallbacks.Ins.list_log)
		{
			text.AppendLine(log.Name + " " + (log.fightResult == 1 ? "胜" : "负"));
		}
		LogLabel.text = text.ToString();
	}
}
