/*
 * Holds multipliers for life and the two defence values; each starts at 1.
 */
namespace Battle
{
	// 满战斗属性修正系数 (倍数, 默认不修正)
	public class bg
	{
		public float lifeModify = 1f;
		public float magicDefanseModify = 1f;
		public float normaiDefanseModify = 1f;
	}
}
