using UnityEngine;

//好友信息面板 (btFriendInfo、btSkillEvent 的按钮; 没有代码打开它)
public class UIFriendInfoMag : MonoBehaviour
{
	public int SkillIndex = -1;	//选中的技能

	//按钮 0 关闭
	public void CallFunc(int i)
	{
		if (i == 0)
		{
			gameObject.SetActive(false);
		}
	}

	public void CallSkillFunc(int i)
	{
		SkillIndex = i;
	}
}
