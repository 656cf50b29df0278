using UnityEngine;
using App.Inventory;

namespace App.GameFlags
{
	// 材料掉落关卡弹窗
	public class Pop_Dungeon_Panel : MonoBehaviour
	{
		public static Pop_Dungeon_Panel ins;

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

		public void InitItem(RuneConfig item, object from)
		{
			throw new System.NotImplementedException();
		}

		public void re_login_game()
		{
			gameObject.SetActive(false);
		}
	}
}
