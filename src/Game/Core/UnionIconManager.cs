/*
 * Lazily created registry of union icons keyed by icon_id. Each icon is split into atlas and
 * sprite when added, and a lookup returns null for an unknown id.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Game.Core{
	public class UnionIconManager
	{
		private static UnionIconManager _ins;
		public static UnionIconManager Instance{
			get{
				if(_ins == null){
					_ins = new UnionIconManager();
				}
				return _ins;
			}
		}


		public Dictionary<int, UnionIcon> dic_icon = new Dictionary<int, UnionIcon>();

		public void AddIcon (UnionIcon m)
		{
			if(dic_icon.ContainsKey(m.icon_id)){
				UnityEngine.Debug.LogError("添加图标错误: " + m.icon_id);
			}

			// Splitting happens here, once per add, so callers of GetIcon need not parse the icon
			// text again.
			m.ParseIcon();
			
			dic_icon.Add(m.icon_id, m);
 
		}

		public UnionIcon GetIcon (int index)
		{
			UnionIcon ico = null;
			dic_icon.TryGetValue(index, out ico);
			return ico;
		}
	}
}
