/*
 * Shows the role's overhead name label when activeNameText is called.
 */
using UnityEngine;

//角色头顶名字
public class xdBaseRoleLogicHealthTip : MonoBehaviour
{
	public UILabel nameText;

	public void activeNameText()
	{
		nameText.gameObject.SetActive(true);
	}
}
