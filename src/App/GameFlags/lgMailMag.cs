using UnityEngine;

namespace App.GameFlags
{
	public class lgMailMag : MonoBehaviour
	{
		// 重新登录时关闭面板
		public void re_login_game()
		{
			gameObject.SetActive(false);
		}
	}
}
