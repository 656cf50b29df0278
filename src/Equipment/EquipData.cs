/*
 * One owned artifact: its hallow row, its level and the property list derived from them.
 * RefreshProps turns proptype into level-scaled values. D and d build detached copies that preview
 * the next level or the next quality without changing this item. Mounting state lives in host and
 * is_on, which A(object) keeps in step.
 */
using System;
using System.Collections.Generic;
using AiOrders;
using App.Inventory;
using Game.Core;

namespace Equipment
{
	// 一件神器 (背包或纹章上), dataRef 为 hallow 表配置
	public class EquipData : ItemEntry
	{
		public Artifact dataRef;
		public string uuid = string.Empty;
		public int lvl;
		public int qualityLvl;
		public int bornTime;
		public bool is_on;			// 已装在纹章上
		public object host;			// 所在纹章
		public List<PropertyEntry> list_prop = new List<PropertyEntry>();

		public EquipData()
		{
			pack_type = ItemKind.it_equip;
		}

		// 初始化 (服务器给的等级可能在 qualityLvl 里)
		public void a()
		{
			// This only raises the level; a qualityLvl below lvl leaves lvl as it is.
			if (qualityLvl > lvl)
			{
				lvl = qualityLvl;
			}
			RefreshProps();
		}

		// 装到纹章上
		public void a(Heraldry heraldry)
		{
			A(heraldry);
		}

		public void A(object _host)
		{
			host = _host;
			// A null host means unmounted, so C clears both fields at once.
			is_on = _host != null;
		}

		// 从纹章上卸下
		public void C()
		{
			A(null);
		}

		// 升一级
		public void B()
		{
			lvl++;
			RefreshProps();
		}

		// 属性变化后刷新所在纹章
		public void b()
		{
			Heraldry heraldry = host as Heraldry;
			if (heraldry != null)
			{
				heraldry.RefreshProperties();
			}
		}

		// 出售价格
		public int A()
		{
			int coin;
			int.TryParse(dataRef.sell_coin, out coin);
			return coin;
		}

		// 升下一级所需: 金币 (资源 1) + 材料
		public List<MaterialNeed> c()
		{
			List<MaterialNeed> list = new List<MaterialNeed>();
			int coin;
			// The coin cost is listed as need id 1, and only when it parses and is positive.
			if (int.TryParse(dataRef.lvlup_coin, out coin) && coin > 0)
			{
				MaterialNeed n = new MaterialNeed();
				n.need_id = 1;
				n.count = coin;
				list.Add(n);
			}
			foreach (string[] pair in Pairs(dataRef.lvlup_item))
			{
				MaterialNeed n = new MaterialNeed();
				n.need_id = int.Parse(pair[0]);
				n.count = int.Parse(pair[1]);
				list.Add(n);
			}
			return list;
		}

		// 下一级的样子 (满级为 null)
		public EquipData D()
		{
			if (lvl >= dataRef.lvl_limit)
			{
				return null;
			}
			// The copy is a separate object, so levelling it leaves this item untouched; its host
			// and is_on keep their defaults.
			EquipData next = Copy(dataRef);
			next.B();
			return next;
		}

		// 进阶后的神器 id (同 real_id 高一品质), 没有为 0
		public int F()
		{
			Artifact next = EquipRepository.Ins.FindArtifact(dataRef.real_id, dataRef.quality + 1);
			return next == null ? 0 : next.id;
		}

		// 进阶后的神器
		public EquipData d()
		{
			int nextId = F();
			Artifact next = (nextId == 0) ? null : EquipRepository.Ins.GetArtifact(nextId);
			if (next == null)
			{
				return null;
			}
			EquipData x = Copy(next);
			x.RefreshProps();
			return x;
		}

		EquipData Copy(Artifact data)
		{
			EquipData x = new EquipData();
			x.dataRef = data;
			x.SetItemRef(data);
			x.uuid = uuid;
			x.lvl = lvl;
			x.qualityLvl = qualityLvl;
			x.bornTime = bornTime;
			return x;
		}

		void RefreshProps()
		{
			// A new list replaces the old one, so anyone holding the old list keeps the old
			// values.
			list_prop = new List<PropertyEntry>();
			if (dataRef == null)
			{
				return;
			}
			foreach (string[] pair in Pairs(dataRef.proptype))
			{
				PropertyEntry p = new PropertyEntry();
				p.prop_id = (RoleProperty)int.Parse(pair[0]);
				// The value is base × (1 + lvl_per × lvl), cut toward zero: base 40, lvl_per 0.5
				// and lvl 2 give 80.
				p.prop_value = (int)(float.Parse(pair[1], System.Globalization.CultureInfo.InvariantCulture) * (1 + dataRef.lvl_per * lvl));
				list_prop.Add(p);
			}
		}

		static List<string[]> Pairs(string str)
		{
			List<string[]> list = new List<string[]>();
			if (string.IsNullOrEmpty(str))
			{
				return list;
			}
			foreach (string s in str.Split(';'))
			{
				string[] pair = s.Split(',');
				// Entries without exactly one comma are skipped, so "3,10;4" yields only {3,10};
				// empty or null text yields nothing.
				if (pair.Length == 2)
				{
					list.Add(pair);
				}
			}
			return list;
		}
	}
}
