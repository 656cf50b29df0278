/*
 * WeeklySummonConfig fills one private SuperItemConfig from the weekly block of config. It reads
 * the price numbers, fixed call and need types, title, description and icon, then builds one
 * SuperItemEntry per summonCfg row. GetSuperItemConfig hands out that same instance, so every
 * caller shares the data, and SuperItems is appended to on each init.
 */
namespace App.ServerConfig
{
	public class WeeklySummonConfig:ConfigBase
	{
		private SuperItemConfig kj=new SuperItemConfig();
		
		public WeeklySummonConfig()
		{
		}
		
		public override void init()
		{
			base.init();
			
			
			System.Collections.IDictionary con=(System.Collections.IDictionary)App.GameFlags.ConfigReader.A(config);
			
			System.Collections.IDictionary weekly= (System.Collections.IDictionary)con["weekly"];
			System.Collections.IDictionary price=(System.Collections.IDictionary)weekly["price"];
			
			kj.BaseNum=System.Convert.ToInt32(price["base"]);
			kj.delta=System.Convert.ToInt32(price["delta"]);
			kj.MaxTime=System.Convert.ToInt32(price["increaseLimit"]);
            kj.calltype = 4;
            kj.needtype = 4;
			kj.title=System.Convert.ToString(weekly["title"]);
			kj.descr=System.Convert.ToString(weekly["descr"]);
			kj.icon=System.Convert.ToString(weekly["icon"]);
			// kj.init() is called before SuperItems is filled, so at that point the price and text
			// fields are set but the item list is still empty on the first load.
			kj.init ();
			
			object List_Super0= weekly["summonCfg"];
			
			System.Collections.Generic.List<object> Super_itm= List_Super0 as System.Collections.Generic.List<object>;
			int supernum=Super_itm.Count;
			
			for(int k=0;k<supernum;k++)
			{
				System.Collections.IDictionary lv= (System.Collections.IDictionary)Super_itm[k];
				SuperItemEntry archer=new SuperItemEntry();
				
				archer.WeekNumber=System.Convert.ToInt32(lv["week"]);
				archer.minlv=System.Convert.ToInt32(lv["minLv"]);
				
				// specificDrop must hold at least two comma-separated parts; "atlas,sprite" gives
				// SpecialAtlas "atlas" and SpecialSprite "sprite". Without a comma, pclips[1]
				// throws IndexOutOfRangeException, and parts after the second are ignored.
				string spepath=System.Convert.ToString(lv["specificDrop"]);
				string[] pclips=spepath.Split(new char[]{','});
				
				archer.SpecialAtlas=pclips[0];
				archer.SpecialSprite=pclips[1];
				archer.RandomItemsReward=System.Convert.ToString(lv["randomDrop"]);
				
				kj.SuperItems.Add(archer);
			}
		}
		
		public SuperItemConfig GetSuperItemConfig()
		{
			return kj;
		}
	}
	
	public class SuperItemConfig:ConfigItemBase
	{
		public int BaseNum;
		public int delta;
		public int MaxTime;
		
		public System.Collections.Generic.List<SuperItemEntry> SuperItems=new System.Collections.Generic.List<SuperItemEntry>();
		
		public SuperItemConfig()
		{
			
		}
	}
	
	public class SuperItemEntry
	{
		public int WeekNumber;
		public int minlv;
		/// <summary>
		/// Base_Num, limitTime and delta are not set by WeeklySummonConfig.init.
		/// </summary>
		public int Base_Num;
		public int limitTime;
		public int delta;
		public string SpecialAtlas;
		public string SpecialSprite;
		public string RandomItemsReward;
		
		public SuperItemEntry()
		{
		}
	}
}
