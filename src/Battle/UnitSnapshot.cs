/*
 * Saved combat stats of one unit, keyed by uid and taken before a fight.
 */
namespace Battle
{
	public class UnitSnapshot
	{
		public string uid;
		public float life;
		public float phyDefense;
		public float magicDefense;
		public float normalAttack;

		public UnitSnapshot()
		{
		}
	}
}
