/*
 * Plain data types for other code: a pair of damage values, a property list with a fixed 41 slots,
 * camp relation records, a global explorer flag, and a lazily created registry of message
 * templates keyed by id.
 */
using UnityEngine;
using System.Collections.Generic;

using fennoTo;


namespace Game.Core
{		
	public class DamageProfile{

		/// <summary>
		/// xdDamageInfo is a struct, so each field holds its own copy of Default, and changing one
		/// profile's damage leaves other profiles and Default unchanged.
		/// </summary>
		public xdDamageInfo baseDi = xdDamageInfo.Default;

		public xdDamageInfo ExtraDamage = xdDamageInfo.Default;
	}
	
	public class PropertySet
	{
 
		public string name = "defProp";
		
		public List<float> propList = new List<float>(0);

		public PropertySet () {
 
			for(int i = 41, j = 0; j < i; ++ j){
				propList.Add(0);
			}
		}
		
		public PropertySet (float value) {
 
			for(int i = 41, j = 0; j < i; ++ j){
				// Slot j holds j + value; for example, value 1.5 gives 1.5, 2.5, up to 41.5.
				propList.Add (j + value);
			}
		}
	}
	
	/// <summary>
	/// 阵营之间相对数据。
	/// </summary>
	public class CampState
	{
		public int campId;
		public RelationKind state;
		
		public CampState (int id, RelationKind s) {
			campId = id;
			state = s;
		}
	}
	




	/// <summary>
	/// 阵营管理搬入类。
	/// </summary>
	public class CampRelations
	{
		public int campId;
		
		public List<CampState> relativeList = new List<CampState>(0);
	}

	public class ExplorerFlags
	{
		public static bool g_Explorer = false;
	}

	/// <summary> 
	/// 城内聊天 小喇叭配置表
	/// </summary>
	public class HornConfigManager
	{
		private static HornConfigManager _ins;
		public static HornConfigManager Instance{
			get{
				if(_ins == null){
					_ins = new HornConfigManager();
				}
				return _ins;
			}
		}
		
		public Dictionary<int, MessageTemplate> dic_xiaolabaDB = new Dictionary<int, MessageTemplate>();
		public void AddHornConfig (MessageTemplate m)
		{
			// A repeated id is logged and ignored, so the first template added for an id is the
			// one kept.
			if(dic_xiaolabaDB.ContainsKey(m.id)){
				UnityEngine.Debug.LogError("小喇叭配置D 错误：  " + m.id);
				return;
			}
			dic_xiaolabaDB.Add(m.id, m);
		}
		public MessageTemplate GetHornConfig (int id)
		{
			MessageTemplate data = null;
			dic_xiaolabaDB.TryGetValue(id, out data);
			return data;
		}
	}
}
