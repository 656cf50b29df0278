/*
 * Keeps two integer tallies keyed by id: rune and resource amounts in dic_rune, and per-soul
 * values in dic_fight_soul. InitDefaults seeds both with zeros and must run once on a fresh
 * instance, because Dictionary.Add throws when a key is already present. Later calls overwrite,
 * accumulate or read single entries, and only the soul setters call the empty OnChanged.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using BattleModel;
using App.Inventory;
using App.Babies;
using Events;
using Equipment;
using Battle;
using App.GameFlags;
using App.ServerConfig;
using UnityEngine;

namespace Attributes
{
	public class FightSoulBook
	{
		public Dictionary<int,int> dic_rune =new Dictionary<int, int>();

		public Dictionary<int,int> dic_fight_soul =new Dictionary<int, int>();

		public FightSoulBook()
		{
		}

		public void OnChanged()
		{
		}

		public void InitDefaults()
		{
			// Seeds the rune ids 5010 through 5099, which is ninety keys, each at zero.
			for (int i = 5010; i < 5100; i++)
			{
				this.dic_rune.Add(i, 0);
			}
			VersionConfig config = ConfigHub.Ins.a(6) as VersionConfig;
			// With no version config the method stops here, so dic_fight_soul stays empty and
			// OnChanged is not called.
			if (config == null)
			{
				return;
			}
			List<int> list_open_goddess = config.list_open_goddess;
			for (int i = 0; i < list_open_goddess.Count; i++)
			{
				this.dic_fight_soul.Add(list_open_goddess[i], 0);
			}
			Dictionary<int, BabyData> dic_goddess = BabySummonConfig.Ins.dic_goddess;
			using (var enumerator = dic_goddess.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<int, BabyData> kv = enumerator.Current;
					BabyData value = kv.Value;
					// An ArgumentException follows if a goddess's soul_id repeats an id already
					// added from the open list.
					this.dic_fight_soul.Add(value.soul_id, 0);
				}
				this.OnChanged();
			}
		}

		public void ResetFightSouls()
		{
			// Keys are copied out first so that the dictionary is not written while its enumerator
			// is live.
			List<int> list = new List<int>();
			using (var enumerator = this.dic_fight_soul.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<int, int> keyValuePair = enumerator.Current;
					int key = keyValuePair.Key;
					list.Add(key);
				}
			}
			for (int i = list.Count, j = 0; j < i; j++)
			{
				this.dic_fight_soul[list[j]] = 0;
			}
		}

		public void AddSoulValue(int soulId, int amount)
		{
			// Unlike SetSoulValue, this indexer read throws KeyNotFoundException for a soul id
			// that was never added.
			int num = this.dic_fight_soul[soulId];
			num += amount;
			this.dic_fight_soul[soulId] = num;
			this.OnChanged();
		}

		public void SetSoulValue(int soulId, int value)
		{
			if (this.dic_fight_soul.ContainsKey(soulId))
			{
				this.dic_fight_soul[soulId] = value;
			}
			else
			{
				this.dic_fight_soul.Add(soulId, value);
			}
			this.OnChanged();
		}

		public void SetRuneValue(int runeId, int value)
		{
			if (this.dic_rune.ContainsKey(runeId))
			{
				this.dic_rune[runeId] = value;
			}
			else
			{
				this.dic_rune.Add(runeId, value);
			}
		}

		public int GetSoulValue(int soulId)
		{
			return this.dic_fight_soul[soulId];
		}

		public List<int> GetItemIdsByType(ItemTypes.ItemCategory category)
		{
			List<int> list = new List<int>();
			int num = (int)category;
            // The enum's numeric value is placed in quotes, so a category valued 3 gives WHERE
            // type='3'.
            string sql = "SELECT id FROM item_resources WHERE type='" + num +"'" ;
			using (SqliteDataReader sqliteDataReader = PlayerManager.Ins.A(sql))
			{
				while (sqliteDataReader.Read())
				{
					list.Add(sqliteDataReader.GetInt32(0));
				}
			}
			return list;
		}

		public void AddResource(int id, int amount)
		{
			// Writes into dic_rune and creates the entry when it is absent, so id 6000 with amount
			// 5 becomes a new key holding 5.
			if (this.dic_rune.ContainsKey(id))
			{
				this.dic_rune[id] += amount;
			}
			else
			{
				this.dic_rune.Add(id, amount);
			}
		}
	}
}
