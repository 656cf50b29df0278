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

		//魂变化 (激活等) 后刷新同一面板上的英雄列表: 背包英雄数 / 容量
		public void UpdateSoul()
		{
			GetComponent<lgHeroListPlanMag>().SetPackageValue(App.Babies.BabyPackManager.Ins.list_rest_babys.Count, App.Babies.BabyPackManager.Ins.GetTotalBabyCount());
		}

		public void update_spe_soul_info()
		{
			UpdateSoul();
		}
	}
}
