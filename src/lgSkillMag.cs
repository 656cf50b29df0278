/*
 * A skill panel. UpdateNowJnd shows the player's current skill points over ap_max, e.g. "3/10".
 */
using UnityEngine;

//技能面板
public class lgSkillMag : MonoBehaviour
{
	public static lgSkillMag ins;
	public UILabel NowJnd;

	void Awake()
	{
		ins = this;
	}

	void OnDestroy()
	{
		if (ins == this)
		{
			ins = null;
		}
	}

	//刷新显示的技能点 (静能)
	public void UpdateNowJnd()
	{
		NowJnd.text = App.GameFlags.PlayerManager.Ins.theMe.SkillJndValue + "/" + Attributes.PlayerStats.Ins.ap_max;
	}
}
