/*
 * Resolves a record's role config and rune config from its ids and keeps them as references.
 */
using Attributes;
using App.Inventory;

namespace App.Babies
{
	#region 神灵
	/// <summary>
	/// 神灵
	/// </summary>
	public class RoleDestinyInfo
	{
		public int id;
		public int lvl;
		public int role_id;
		public int repute;
		public int soul_id;
		public string describe;

		public HeroData2 refData; //角色神灵自己本身的配置信息

		public RuneConfig refSoulData;//神灵技能的配置信息

		public RoleDestinyInfo(){}
		
		/// <summary>
		/// 设置神灵的数据
		/// </summary>
		public void LoadReferences()
		{
			// Stops at the first failed lookup: a missing role leaves both references unset, while
			// a missing rune still keeps refData.
			HeroData2 womanData = RoleConfigStore.Instance.GetRole( this.role_id );
			if( womanData == null )
			{
				UnityEngine.Debug.LogError( "数据库没有该宝石配置"  );
				return ;
			}
			this.refData = womanData;

			RuneConfig soulData = ItemCatalog.Instance.GetResource( this.soul_id );
			if( soulData == null )
			{
				UnityEngine.Debug.LogError( "数据库未有女神的战魂配置：" +  this.soul_id );
				return ;
			}
			this.refSoulData = soulData;
		}
	}
	#endregion
}
