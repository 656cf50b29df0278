/*
 * Hero list panel singleton, cleared on destroy only if Ins is still this panel. UpdateSoul and
 * update_spe_soul_info redraw the lgHeroListPlanMag on the same object.
 */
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

		//魂变化 (激活等) 后刷新同一面板上的英雄列表
		public void UpdateSoul()
		{
			GetComponent<lgHeroListPlanMag>().UpdateList();
		}

		public void update_spe_soul_info()
		{
			UpdateSoul();
		}
	}
}
