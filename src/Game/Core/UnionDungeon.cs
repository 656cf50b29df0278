/*
 * Per-union dungeon data with boss level, refresh and attack counters, reward and boss hero.
 */
using UnityEngine;
using App.Babies;

namespace Game.Core{
public class UnionDungeon {

	/// <summary>
	/// Sets boss_lvl to 1 rather than the field's initial 20, and leaves Id, map_id, Reward and
	/// boss_reflash_name untouched.
	/// </summary>
	public void Reset(){
		boss_lvl = 1;
		boss_refresh_times = 0;
		boss_refresh_world_id = 0;
		today_boss_attack_times=0;
		DungeonDescription = string.Empty;
		boss = null;
	}
	public int Id = 1;
	public int boss_lvl = 20;
	public int map_id = 10004;
	public int boss_refresh_times = 0;
	public int boss_refresh_world_id = 0;
	public string boss_reflash_name;
	public int today_boss_attack_times = 0;

	public RewardBundle Reward = new RewardBundle();
	
	public string DungeonDescription;

	public HeroData boss;
}
}
