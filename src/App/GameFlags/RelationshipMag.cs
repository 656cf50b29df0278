/*
 * Keeps a static handle to the live relationship panel and hides it on relogin.
 */
using UnityEngine;

namespace App.GameFlags
{
	// 好友关系面板
	public class RelationshipMag : MonoBehaviour
	{
		public static RelationshipMag Ins;

		void Awake()
		{
			Ins = this;
		}

		void OnDestroy()
		{
			// Clears the handle only if it still points here, so a newer panel's Awake is not
			// undone.
			if (Ins == this)
			{
				Ins = null;
			}
		}

		// 重新登录时关闭面板
		public void re_login_game()
		{
			gameObject.SetActive(false);
		}
	}
}
