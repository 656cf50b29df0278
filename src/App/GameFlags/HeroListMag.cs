using UnityEngine;

namespace App.GameFlags
{
	// 英雄列表面板
	public class HeroListMag : MonoBehaviour
	{
		public static HeroListMag Ins;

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

		public void UpdateSoul()
		{
			throw new System.NotImplementedException();
		}

		public void update_spe_soul_info()
		{
			throw new System.NotImplementedException();
		}
	}
}
