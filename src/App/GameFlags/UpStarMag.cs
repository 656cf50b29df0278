/*
 * Keeps a static handle to the live star-up panel and hides it on relogin.
 */
using UnityEngine;

namespace App.GameFlags
{
	// 升星面板
	public class UpStarMag : MonoBehaviour
	{
		public static UpStarMag Ins;

		void Awake()
		{
			Ins = this;
		}

		void OnDestroy()
		{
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
