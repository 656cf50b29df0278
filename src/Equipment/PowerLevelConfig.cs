/*
 * Pairs a power level number with its modifier; ConfigManager lists levels 1 to 9.
 */
namespace Equipment
{
	public class PowerLevelConfig
	{
		public int power_lvl;
		public float power_modify;
	}
}
