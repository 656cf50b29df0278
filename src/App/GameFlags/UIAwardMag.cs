using UnityEngine;

namespace App.GameFlags
{
	// 日常/主线奖励面板
	public class UIAwardMag : MonoBehaviour
	{
		public static UIAwardMag Ins;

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

		// 面板是否打开
		public bool GetPanelState()
		{
			return gameObject.activeInHierarchy;
		}

		public void ClearItem()
		{
			throw new System.NotImplementedException();
		}

		public void UpdateItems()
		{
			throw new System.NotImplementedException();
		}
	}
}
