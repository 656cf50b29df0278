/*
 * Data for another player: the main hero comes from EmployData, and the army heroes are built from
 * server dictionaries. After the heroes are loaded, A() recalculates every unit, and B() gathers
 * the non-null units into a new list.
 */
using System.Collections;
using System.Collections.Generic;
using AiOrders;
using App.Babies;
using Equipment;

namespace Battle
{
	// 其他玩家 (对手、好友、远征敌人): player / world_uuid 在 EmployData
	public class WorldPlayer : EmployData
	{
		public string union_name;
		public int fightRank;
		public List<HeroData> list_baby = new List<HeroData>();
		public object partner;

		// worldInfo 的 hero 列表 (兵团数据)
		public void A(List<object> heroes)
		{
			// Clearing first makes a reload replace the army rather than add to it; a null list
			// leaves the army empty.
			list_baby.Clear();
			if (heroes == null)
			{
				return;
			}
			for (int i = 0; i < heroes.Count; i++)
			{
				IDictionary hero = heroes[i] as IDictionary;
				// An entry that is not a dictionary is stored as null, so list positions still
				// match the server list; A() and B() skip these entries.
				list_baby.Add(hero == null ? null : ServerSyncHandlers.CreatePetFromData(hero));
			}
		}

		public void LoadHeroes(List<object> heroes)
		{
			A(heroes);
		}

		public void LoadPartners(object data)
		{
			partner = data;
		}

		// 重算属性
		public void A()
		{
			if (player != null)
			{
				player.f();
			}
			for (int i = 0; i < list_baby.Count; i++)
			{
				if (list_baby[i] != null)
				{
					list_baby[i].f();
				}
			}
		}

		// 参战的全部单位
		public List<HeroData> B()
		{
			List<HeroData> list = new List<HeroData>();
			if (player != null)
			{
				list.Add(player);
			}
			for (int i = 0; i < list_baby.Count; i++)
			{
				if (list_baby[i] != null)
				{
					list.Add(list_baby[i]);
				}
			}
			return list;
		}

		// 战斗力
		public int c()
		{
			return GetFightPower();
		}
	}
}
