/*
 * A friends panel that exposes its live instance through ins and hides itself on re-login.
 */
using UnityEngine;

//好友关系面板
public class lgRelationshipMag : MonoBehaviour
{
	public static lgRelationshipMag ins;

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

	//重新登录时关闭面板
	public void re_login_game()
	{
		gameObject.SetActive(false);
	}
}
