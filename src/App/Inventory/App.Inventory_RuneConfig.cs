/*
 * Item template for rune resources; the constructor sets is_can_use to 2, and ParseFields casts
 * rune_type to HeroStatKind.
 */
using UnityEngine;
using Attributes;
using App.Babies;

namespace App.Inventory {
	public class RuneConfig : ItemTemplate {
		public int type;
		
		// 道具限制
		public int limit;

		// 道具数量
		public int number;

		public int rune_type;
		
		public RuneConfig () {
			is_can_use = 2;
        }

		public HeroStatKind ParseFields () {
			return (HeroStatKind)rune_type;
		}
    }
}
