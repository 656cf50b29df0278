/*
 * Row that pairs an AI level with its think time.
 */
namespace App.GameFlags
{
	// ai_lvl_config
	public class AiLvlItem
	{
		public int lvl;
		public float thinkTime;
	}
}
