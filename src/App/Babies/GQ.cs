/*
 * Defines the destiny config types and turns their text fields into lists. RoleDestinyConfig turns
 * a comma list into ids. DestinyConfig turns a semicolon list of "id:quality" pairs into
 * DestinyCondition entries and a "base,qtt" pair into floats. DestinyState pairs a config with an
 * active flag and a property entry.
 */
using System;
using AiOrders;

namespace App.Babies
{
	#region 宿命的配置信息
	/// <summary>
	/// 所有人员宿命配置信息
	/// </summary>
	public class RoleDestinyConfig
	{
		public int real_id;
		public string DestinyConfigText;

		public System.Collections.Generic.List<int> list_id = new System.Collections.Generic.List<int>();//最终生成的list

		public RoleDestinyConfig(){}

		public void ParseIdList()
		{
			// Clearing first lets a repeated call rebuild the list. Each comma piece must be an
			// integer; an empty or non-numeric piece makes Convert.ToInt32 throw FormatException.
			list_id.Clear();

			string[] arrSMCfg = DestinyConfigText.Split(new char[]{','});
			
			int len = arrSMCfg.Length;
			
			for (int i = 0; i < len; i++)
			{
				int id = Convert.ToInt32(arrSMCfg[i]);
				
				list_id.Add( id);
			}
		}
	}
	#endregion
	#region 宿命配置文件
	/// <summary>
	/// 宿命的配置
	/// </summary>
	public class DestinyConfig
	{
		public int ID;
		public string Name ;
		public string describe;
		public string s_roles ;
		public int prop_id;
		public string prop_value ;
		public float baseValue;
		public float qttValue ;
		public System.Collections.Generic.List<DestinyCondition> list_condition = new System.Collections.Generic.List<DestinyCondition>();

		public DestinyConfig()
		{}

		public void ParseConfig()
		{
			// Appends to list_condition without clearing it, and AddDestinyConfig runs it once for
			// each stored config. A piece without exactly one colon is logged and skipped, so
			// "3:2;5:4;" gives two conditions plus one logged error.
			string[] arr_roles = s_roles.Split(new char[]{';'});

			int count = arr_roles.Length;

			for( int i = 0 ; i < count; i++)
			{
				string cur = arr_roles[i];

				string[] obj = cur.Split(new char[]{':'});

				
				if( obj.Length == 2 )
				{
					DestinyCondition srv = new DestinyCondition();
					srv.real_id = Convert.ToInt32( obj[0]);
					srv.quality = Convert.ToInt32( obj[1]);
					
					list_condition.Add( srv );
				}else{
					UnityEngine.Debug.LogError( "宿命条件配置错误" + this.Name);
				}
			}

			string[] prop = prop_value.Split(new char[]{','});
			
			if( prop.Length == 2 )
			{
				// Invariant culture makes "1.5" parse with a dot on any system locale.
				baseValue = Convert.ToSingle(prop[0], System.Globalization.CultureInfo.InvariantCulture);
				qttValue = Convert.ToSingle(prop[1], System.Globalization.CultureInfo.InvariantCulture);
			}else{
				UnityEngine.Debug.LogError( "宿命属性配置错误" + this.Name);
			}
		}
	}
	
	public class DestinyCondition
	{
		public int real_id ;
		public int quality ;

		public DestinyCondition(){}
	}

	#endregion

	public class DestinyState
	{
		public DestinyConfig refData;//宿命的配置
		public bool is_active = false;
		public PropertyEntry SMprop = new PropertyEntry();//属性

		public DestinyState()
		{
			
		}
	}
}
