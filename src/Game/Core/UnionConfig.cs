/*
 * Loads union rule numbers from the shared config source. Initialize runs the base setup first,
 * then reads each value by key from the dictionary produced for config and converts it to int.
 */
using System;
using System.Collections;  
using App.ServerConfig; 
using App.GameFlags;

namespace Game.Core
{
	// 家族配置
	public class UnionConfig : ConfigBase
	{
		public int maxMember; // 家族的最大数量
		public int create_need; // 创建家族需要
		public int boss_default_times; // 副本的次数

		public int boss_can_reflash_times; // 副本的次数
		public int join_lvl; // 加入家族
		public int create_lvl; // 创建家族需要
		public int declaration_count; // 家族宣言字数
		public int boss_refresh_price; // 副本花费
		public int zh_count_max;  // 捐赠次数上限
		
		public int leave_can_join_time; //离开家族后XX小时可以再加入家族.
		public int leave_can_join_last_union_time; // 不能加入前公会退出X天后

		public override void Initialize()
		{
			base.Initialize ();
			// The base setup above runs before this read, and the result is cast directly to
			// IDictionary.
			IDictionary console = (IDictionary)ConfigReader.A(config); 

			maxMember  = Convert.ToInt32(console["maxMember"]);
			create_need  = Convert.ToInt32(console["create_need"]);
			boss_default_times = Convert.ToInt32(console["boss_default_times"]);
			// The key is spelled boss_can_refresh_times while the field is boss_can_reflash_times;
			// renaming either one must keep the key matching the config data.
			boss_can_reflash_times = Convert.ToInt32(console["boss_can_refresh_times"]);
			join_lvl = Convert.ToInt32(console["join_lvl"]);
			create_lvl = Convert.ToInt32(console["create_lvl"]);
			declaration_count = Convert.ToInt32(console["declaration_count"]);
			boss_refresh_price = Convert.ToInt32(console["boss_refresh_price"]);
			zh_count_max = Convert.ToInt32(console["zh_count_max"]);
			leave_can_join_time = Convert.ToInt32(console["leave_can_join_time"]);
			leave_can_join_last_union_time = Convert.ToInt32(console["leave_can_join_last_union_time"]);
		} 


	}
}
