/*
 * Value type describing one hit: an amount, two damage types and a category, with a Default of
 * zero normal physical damage.
 */
using Game.Core;

namespace fennoTo
{
	public struct xdDamageInfo
	{
		public float damage;
		public DamageType type;
		public DamageType type2;
		public DamageCategory attackType;

		public xdDamageInfo (float damage, DamageType type, DamageCategory attackType) {
			this.damage = damage;
			this.type = type;
			// The second type starts out equal to the first.
			type2 = type;
			this.attackType = attackType;
		}

		public static xdDamageInfo Default = new xdDamageInfo(0f, DamageType.normal, DamageCategory.physical);
	}
}
