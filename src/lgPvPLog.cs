using UnityEngine;

//竞技场战斗日志窗口
public class lgPvPLog : MonoBehaviour
{
	public void InitLgPvPLog()
	{
		gameObject.SetActive(true);
		ShowLog();
	}

	public void ShowLog()
	{
		throw new System.NotImplementedException();
	}
}
