/*
 * Loads several server configuration tables. Each init override casts the root object returned for
 * config to IDictionary, walks the named lists in it and converts each row's fields with
 * System.Convert. The rows are then either kept in the config's own fields or passed as built
 * objects to shared managers such as TrialManager.Ins, BattleFieldData.Ins, CategoryManager.Ins
 * and StarUpgradeTable.Instance. The slot configs keep level-ordered SlotLevelEntry rows and
 * answer level and slot lookups from them, so their init must run before any lookup. Only
 * TrialConfig clears a collection first; list_cfg, list_xhb and
 * StarUpgradeTable.Instance.list_star are appended to, so each further init call adds its rows
 * again. A value that is not a List<object> becomes null through the as-cast, and the next Count
 * throws NullReferenceException instead of skipping the row.
 */
namespace App.ServerConfig
{
	using App.GameFlags;
	using App.Inventory;
	using App.Effects;
	/// <summary>
	/// Builds one TrialArea per trialSB row, attaches a TrialMap for each of its mapList rows, and
	/// registers the area with TrialManager.Ins.
	/// </summary>
	public class TrialConfig:ConfigBase
	{	
		public TrialConfig()
		{
		}
		
		public override void init ()
		{
			// Emptied before anything is read, so list_ZY does not keep what an earlier load left
			// in it.
			TrialManager.Ins.list_ZY.Clear();
			
			base.init ();
			
			// The root must be an IDictionary; the explicit cast throws InvalidCastException
			// otherwise.
			System.Collections.IDictionary con=(System.Collections.IDictionary)App.GameFlags.ConfigReader.A(config);
			
			System.Collections.Generic.List<object> objlist= con["trialSB"] as System.Collections.Generic.List<object>;
			
			for(int i=0,j=objlist.Count;i<j;i++)
			{
				System.Collections.IDictionary Tri= objlist[i] as System.Collections.IDictionary;
				
				TrialArea BO=new TrialArea();
				
				// areaId is read twice: cast to the SlotNumber enum and kept as a plain int in
				// nZYType. The enum cast accepts any int, including values that no SlotNumber
				// member names.
				BO.zyType=(SlotNumber)System.Convert.ToInt32(Tri["areaId"]);
				
				BO.nZYType=System.Convert.ToInt32(Tri["areaId"]);
				
				BO.zyName=System.Convert.ToString(Tri["areaName"]);
				
				BO.icon=System.Convert.ToString(Tri["icon"]);
				
				BO.allTimes=System.Convert.ToInt32(Tri["allTimes"]);
				
				BO.rewardID=System.Convert.ToInt32(Tri["rewardId"]);
				
				BO.strin_race = System.Convert.ToString(Tri["raceLimit"]);
				
				// describes must hold at least five entries. Indexes 0 to 4 are read without a
				// check, so a shorter list throws ArgumentOutOfRangeException, and entries after
				// the fifth are ignored.
				System.Collections.Generic.List<object> objlist2= Tri["describes"] as System.Collections.Generic.List<object>;
				
				System.Collections.IDictionary AD1= objlist2[0] as System.Collections.IDictionary;
				
				System.Collections.IDictionary AD2= objlist2[1] as System.Collections.IDictionary;
				
				System.Collections.IDictionary AD3= objlist2[2] as System.Collections.IDictionary;
				
				System.Collections.IDictionary AD4= objlist2[3] as System.Collections.IDictionary;
				
				System.Collections.IDictionary AD5= objlist2[4] as System.Collections.IDictionary;
				
				BO.describe1=System.Convert.ToString(AD1["describe"]);
				
				BO.describe2=System.Convert.ToString(AD2["describe"]);
				
				BO.describe3=System.Convert.ToString(AD3["describe"]);
				
				BO.describe4=System.Convert.ToString(AD4["describe"]);
				
				BO.describe5=System.Convert.ToString(AD5["describe"]);

                BO.slname_icon = System.Convert.ToString(Tri["slname_icon"]);

				// list_open is a comma-separated list of integers. For example, "1,3,5" adds 1, 3
				// and 5 to BO.list_open in that order. A trailing comma or a blank piece, as in
				// "1,3,", makes Convert.ToInt32 throw FormatException.
				string strlevelopen = System.Convert.ToString(Tri["list_open"]);
				
				string[] La = strlevelopen.Split(new char[]{','});
				
				for(int k=0;k<La.Length;k++)
				{
					BO.list_open.Add(System.Convert.ToInt32(La[k]));
				}
				
				System.Collections.Generic.List<object> mapList= Tri["mapList"] as System.Collections.Generic.List<object>;
				
				// Each row's difficulty key goes into type and minLv into openLvl before the map
				// is passed to BO.A.
				for(int r = 0, t = mapList.Count; r < t; r++)
				{
					System.Collections.IDictionary mapLIb = mapList[r] as System.Collections.IDictionary;
					
					TrialMap mapInfo = new TrialMap();
					
					mapInfo.name =  System.Convert.ToString(mapLIb["name"]);
					
					mapInfo.type = System.Convert.ToInt32(mapLIb["difficulty"]);
					
					mapInfo.staNeed = System.Convert.ToInt32(mapLIb["staNeed"]);
					
					mapInfo.mapID = System.Convert.ToInt32(mapLIb["mapID"]);
					
					mapInfo.describe = System.Convert.ToString(mapLIb["describe"]);
					
					mapInfo.openLvl = System.Convert.ToInt32(mapLIb["minLv"]);
					
					mapInfo.icon =  System.Convert.ToString(mapLIb["icon"]);
					
					BO.A(mapInfo);
				}
				
				// The area is handed over only after all of its maps have been attached.
				TrialManager.Ins.A(BO);
				
			}
		}
	}
	
	/// <summary>
	/// Level table read from qttLimit and kept in file order. Both lookups assume the rows are
	/// sorted by ascending Level and that list_cfg is not empty.
	/// </summary>
	public class SlotLimitConfig:ConfigBase
	{
		public System.Collections.Generic.List<SlotLevelEntry> list_cfg = new System.Collections.Generic.List<SlotLevelEntry>();
		
		/// <summary>
		/// GetOpenCount returns this once the level reaches the last row's Level. init never
		/// changes it, so the last row's own qtt is not what is returned there.
		/// </summary>
		public int max_count = 4;
		
		public SlotLimitConfig()
		{
		}
		
		public override void init()
		{
			
			base.init();
			
			System.Collections.IDictionary local_data_dic=(System.Collections.IDictionary)global::App.GameFlags.ConfigReader.A(config);
			
			System.Collections.Generic.List<object> local=local_data_dic["qttLimit"] as System.Collections.Generic.List<object>;
			
			for(int i=local.Count,j=0;j<i;j++)
			{
				System.Collections.IDictionary inner_data=local[j] as System.Collections.IDictionary;
				int lvl = System.Convert.ToInt32(inner_data["level"]);
				int qtt = System.Convert.ToInt32(inner_data["qtt"]);
				SlotLevelEntry entry = new SlotLevelEntry();
				entry.Level = lvl;
				entry.openCount = qtt;
				list_cfg.Add(entry);
			}
		}
		
		/// <summary>
		/// Returns max_count when i is at or above the last row's Level. Otherwise it walks the
		/// rows in order, keeping the qtt of each row whose Level is at most i and stopping at the
		/// first higher one. With rows (1,1), (10,2), (20,3): i=15 gives 2, i=25 gives 4 and i=0
		/// gives 0. An empty list_cfg makes list_cfg[j-1] throw ArgumentOutOfRangeException.
		/// </summary>
		public int GetOpenCount(int i)//根据等级开启英雄临时容器个数
		{
			int j=list_cfg.Count;
			
			if(i>=list_cfg[j-1].Level)
			{
				return max_count;
			}
			
			int k = 0;
			for(int l=0;l<j;l++)
			{
			  SlotLevelEntry m=list_cfg[l];
			  if (i >= m.Level)
			  {
			    k = m.openCount;
			  }
			    else
			    {
			        break;
			    }
			
			}
			
			return k;
		}
		
		/// <summary>
		/// Slot i maps to row i-1, so i from 2 to Count returns that row's Level. An i of 1 or
		/// less, or above Count, returns 100000. For example, with three rows i=3 gives
		/// list_cfg[2].Level and i=4 gives 100000.
		/// </summary>
		public int GetLevelForCount(int i)//根据英雄临时容器栏位，得到开启所需等级
		{
			int j=list_cfg.Count;
			int k=i-1;
			if(k <= 0 || k >= j)
			{
				return 100000;
			}

			SlotLevelEntry l=list_cfg[k];
			return l.Level;
		}
		
		/// <summary>
		/// Fixed mapping: 1 to 1, 2 to 3, 3 to 4 and 4 to 5. Every other input, including 0 and
		/// negatives, gives 6, so 2 is never returned.
		/// </summary>
		public int GetSlotType(int i)//根据英雄临时容器栏位，得到真实栏位index
		{
			if(i==1)
			{
				return 1;
			}
			if(i==2)
			{
				return 3;
			}
			
			if(i==3)
			{
				return 4;
			}
			if(i==4)
			{
				return 5;
			}
			
			return 6;
		}
	}
	
	/// <summary>
	/// Level and count pair used by both slot configs; in SlotConfig.list_xhb, openCount holds the
	/// pos value.
	/// </summary>
	public class SlotLevelEntry
	{
		public int Level;
		public int openCount;
		public SlotLevelEntry()
		{
		}
	}
	
	/// <summary>
	/// Reads the same qttLimit table as SlotLimitConfig, plus a partner table from xiaohuoban kept
	/// in list_xhb.
	/// </summary>
	public class SlotConfig:ConfigBase
	{
		public System.Collections.Generic.List<SlotLevelEntry> list_cfg = new System.Collections.Generic.List<SlotLevelEntry>();

		public int max_count = 4;
		
		/// <summary>
		/// Partner rows in file order, with Level taken from minLv and openCount from pos.
		/// </summary>
		public System.Collections.Generic.List<SlotLevelEntry> list_xhb = new System.Collections.Generic.List<SlotLevelEntry>();
		public SlotConfig()
		{
		}
		
		public override void init()
		{
			base.init();
			
			System.Collections.IDictionary local_data_dic=(System.Collections.IDictionary)App.GameFlags.ConfigReader.A(config);
			
			System.Collections.Generic.List<object> local=local_data_dic["qttLimit"] as System.Collections.Generic.List<object>;
			
			for(int i=local.Count,j=0;j<i;j++)
			{
				System.Collections.IDictionary inner_data=local[j] as System.Collections.IDictionary;
				int lvl = System.Convert.ToInt32(inner_data["level"]);
				int qtt = System.Convert.ToInt32(inner_data["qtt"]);
				SlotLevelEntry entry = new SlotLevelEntry();
				entry.Level = lvl;
				entry.openCount = qtt;
				list_cfg.Add(entry);
			}
			
			// fs2 is null when xiaohuoban is not a List<object>, so Count throws after the
			// qttLimit rows have already been added.
			System.Collections.Generic.List<object> fs2= local_data_dic["xiaohuoban"] as System.Collections.Generic.List<object>;
			
			for(int k=fs2.Count,m=0;m<k;m++)
			{
				System.Collections.IDictionary itr= fs2[m] as System.Collections.IDictionary;
				
				int pos2=System.Convert.ToInt32(itr["pos"]);
				
				int lvL2=System.Convert.ToInt32(itr["minLv"]);
				
				SlotLevelEntry entry = new SlotLevelEntry();
				
				entry.Level = lvL2;
				
				entry.openCount = pos2;
				
				list_xhb.Add(entry);
				
				// Runs once per xiaohuoban row, and again for every row on each further init call.
				App.Babies.DestinyManager.Instance.AddPartnerSlot();
			}
		}
		
		/// <summary>
		/// Uses the same walk as SlotLimitConfig.GetOpenCount. It returns max_count at or above the
		/// last row's Level, otherwise the qtt of the last row reached before a higher Level, and 0
		/// below the first row. An empty list_cfg throws.
		/// </summary>
		public int GetOpenCount(int i)//根据等级得到所能开启的栏位数
		{
			int j=list_cfg.Count;
			
			if(i>=list_cfg[j-1].Level)
			{
				return max_count;
			}
			
			int k = 0;
			for(int l=0;l<j;l++)
			{
			  SlotLevelEntry m=list_cfg[l];
			  if (i >= m.Level)
			  {
			    k = m.openCount;
			  }
			    else
			    {
			        break;
			    }
			
			}
			
			return k;
		}
		
		/// <summary>
		/// Linear search of list_cfg, not list_xhb, for the first row whose qtt equals i.
		/// Duplicates resolve to the earliest row, and no match returns 10000, a different sentinel
		/// from SlotLimitConfig's 100000.
		/// </summary>
		public int GetLevelForCount(int i)//根据栏位数找到相应等级
		{
			int j=list_cfg.Count;
			for(int k=0;k<j;k++)
			{
			    SlotLevelEntry l=list_cfg[k];
			    if (l.openCount == i)
			    {
			        return l.Level;
			    }
			}
			return 10000;
		}
	}
	
	/// <summary>
	/// Turns each rwd row into a Battle.RewardEntry, calls its A() once icon, reward_id and name
	/// are set, and passes it to BattleFieldData.Ins.A.
	/// </summary>
	public class RewardConfig:ConfigBase
	{
		public RewardConfig()
		{
		}
		
		public override void init()
		{
			
			base.init ();
			
			System.Collections.IDictionary con=(System.Collections.IDictionary)App.GameFlags.ConfigReader.A(config);
			
			System.Collections.Generic.List<object> fs= con["rwd"] as System.Collections.Generic.List<object>;
			
			for(int i=fs.Count,j=0;j<i;j++)
			{
				System.Collections.IDictionary itr= fs[j] as System.Collections.IDictionary;
				
				Battle.RewardEntry reward=new Battle.RewardEntry();
				
				reward.icon = System.Convert.ToString(itr["icon"]);
				
				reward.reward_id = System.Convert.ToInt32(itr["rwdId"]);
				
				reward.name = System.Convert.ToString(itr["name"]);
				
				reward.A ();
				
				Battle.BattleFieldData.Ins.A(reward);
				
			}
		}

		public string reward;
	}
	
	/// <summary>
	/// Reads rwdList as groups keyed by area. Every reward in a group's rwd list gets that group's
	/// area number and goes to BattleFieldData.Ins.a.
	/// </summary>
	public class AreaRewardConfig:ConfigBase
	{
		public AreaRewardConfig()
		{
		}
		
		public override void init ()
		{
			base.init ();
			System.Collections.IDictionary con=(System.Collections.IDictionary)App.GameFlags.ConfigReader.A(config);
			System.Collections.Generic.List<object> fs= con["rwdList"] as System.Collections.Generic.List<object>;
			for(int i=fs.Count,j=0;j<i;j++)
			{
				System.Collections.IDictionary itr= fs[j] as System.Collections.IDictionary;
				int aera01 = System.Convert.ToInt32(itr["area"]);
				System.Collections.Generic.List<object> itrrwd= itr["rwd"] as System.Collections.Generic.List<object>;
				for (int k=itrrwd.Count, l = 0; l < k; l++)
				{
					System.Collections.IDictionary itr02 = itrrwd[l] as System.Collections.IDictionary;	
					Battle.RewardEntry reward = new Battle.RewardEntry();
					reward.icon = System.Convert.ToString(itr02["icon"]);
					reward.reward_id = System.Convert.ToInt32(itr02["rwdId"]);
					reward.name = System.Convert.ToString(itr02["name"]);
					reward.A();
					reward.area = aera01;
					Battle.BattleFieldData.Ins.a(reward);
				}
			}
		}
	}
	/// <summary>
	/// Same rwdList, area and rwd layout as AreaRewardConfig, with comboTimes stored in times; the
	/// entries go to BattleFieldData.Ins.B instead.
	/// </summary>
	public class ComboRewardConfig:ConfigBase
	{
		public ComboRewardConfig()
		{
			
		}
		
		public override void init ()
		{
			base.init ();
			System.Collections.IDictionary con=(System.Collections.IDictionary)App.GameFlags.ConfigReader.A(config);
			System.Collections.Generic.List<object> fs= con["rwdList"] as System.Collections.Generic.List<object>;
			for(int i=fs.Count,j=0;j<i;j++)
			{
				System.Collections.IDictionary itr= fs[j] as System.Collections.IDictionary;
				int aera01 = System.Convert.ToInt32(itr["area"]);
				System.Collections.Generic.List<object> itrrwd= itr["rwd"] as System.Collections.Generic.List<object>;
				for (int k=itrrwd.Count, l = 0; l < k; l++)
				{
					System.Collections.IDictionary itr02 = itrrwd[l] as System.Collections.IDictionary;	
					Battle.RewardEntry reward = new Battle.RewardEntry();
					reward.icon = System.Convert.ToString(itr02["icon"]);
					reward.reward_id = System.Convert.ToInt32(itr02["rwdId"]);
					reward.name = System.Convert.ToString(itr02["name"]);
					reward.times =System.Convert.ToInt32(itr02["comboTimes"]);
					reward.A();
					reward.area = aera01;
					Battle.BattleFieldData.Ins.B(reward);
				}
			}
		}
	}
	
	/// <summary>
	/// Loads per-star soul values into list_cfg and growth rows into
	/// StarUpgradeTable.Instance.list_star.
	/// </summary>
	public class SoulConfig:ConfigBase
	{
		
		/// <summary>
		/// The default 5 is replaced on init by the highest star value in the soul list.
		/// </summary>
		public int max = 5;
		
		public System.Collections.Generic.List<SoulStarEntry> list_cfg = new System.Collections.Generic.List<SoulStarEntry>();
		
		public SoulConfig()
		{
		}
		
		public override void init ()
		{
			base.init();
			
			System.Collections.IDictionary con=(System.Collections.IDictionary)App.GameFlags.ConfigReader.A(config);
			
			System.Collections.Generic.List<object> list_soul=con["soul"] as System.Collections.Generic.List<object>;
			
			int l1=list_soul.Count;
			
			int max0=0;
			
			for(int i=0;i<l1;i++)
			{
				
				System.Collections.IDictionary element = list_soul[i] as System.Collections.IDictionary;
				
				SoulStarEntry vak = new SoulStarEntry();
				
				vak.star = System.Convert.ToInt32(element["star"]);
				
				vak.activate = System.Convert.ToInt32(element["activate"]);
				
				vak.upgrade = System.Convert.ToInt32(element["upgrade"]);
				
				list_cfg.Add(vak);
				
				// max0 starts at 0, so an empty soul list, or one whose star values are all
				// negative, sets max to 0. Stars 1, 3 and 2 give 3.
				if(max0 <=vak.star )
				{
					max0= vak.star;
				}
			}
			max =max0;
			// A growth value that is not a List<object> leaves gs null, so Count throws after
			// list_cfg and max are already set.
			System.Collections.Generic.List<object> gs= con["growth"] as System.Collections.Generic.List<object>;
			
			for(int i=gs.Count,j=0;j<i;j++)
			{
			  System.Collections.IDictionary itr= gs[j] as System.Collections.IDictionary;
			  App.Babies.StarLevel modA=new App.Babies.StarLevel();
				
			  modA.star = System.Convert.ToInt32(itr["star"]);
			
			  // per is read as a float, unlike the integer fields around it.
			  modA.modfiy = System.Convert.ToSingle(itr["per"]);
			
			  App.Babies.StarUpgradeTable.Instance.list_star.Add(modA);
			}
		}
		
		/// <summary>
		/// Linear scan that returns the first entry with this star, or null when none matches or
		/// init has not run.
		/// </summary>
		public SoulStarEntry FindByStar(int star)
		{
			
			for(int i=list_cfg.Count,j=0;j<i;j++)
			{
			  SoulStarEntry element=list_cfg[j];
			  if(element.star==star)
			  {
			     return element;
			  }
			}
			
			return null;
		}
	}
	
	/// <summary>
	/// Reads free times for the normal and yk tiers and the buy price from the hangingOver block.
	/// base.init() is not called here; only config is read.
	/// </summary>
	public class HangingOverConfig:ConfigBase
	{
		/// <summary>
		/// Defaults 10 and 30 hold only until init overwrites them.
		/// </summary>
		public int normal_free_times = 10;
		public int vip_free_times = 30;
		public PriceFormula buyPrice = new PriceFormula();
				
		public HangingOverConfig()
		{
		}
		
		public override void init()
		{
			System.Collections.IDictionary con=(System.Collections.IDictionary)App.GameFlags.ConfigReader.A(config);
			System.Collections.IDictionary hangingOver = con["hangingOver"] as System.Collections.IDictionary;
			System.Collections.IDictionary normal = hangingOver["normal"] as System.Collections.IDictionary;
			System.Collections.IDictionary yk = hangingOver["yk"] as System.Collections.IDictionary;
			System.Collections.IDictionary price = hangingOver["price"] as System.Collections.IDictionary;
			this.normal_free_times = System.Convert.ToInt32(normal["freeTimes"]);
			this.vip_free_times = System.Convert.ToInt32(yk["freeTimes"]);
			buyPrice.baseValue = System.Convert.ToInt32(price["base"]);
			buyPrice.delta = System.Convert.ToInt32(price["delta"]);
			buyPrice.increaseLimit = System.Convert.ToInt32(price["increaseLimit"]);
		}
	}
	
	/// <summary>
	/// Creates one CategoryEntry per categoryList row and hands it to CategoryManager.Ins.A; this
	/// class clears nothing first.
	/// </summary>
	public class CategoryConfig:ConfigBase
	{
		public CategoryConfig()
		{
		}
		
		public override void init()
		{
			base.init();
			
			System.Collections.IDictionary con=(System.Collections.IDictionary)App.GameFlags.ConfigReader.A(config);
			
			System.Collections.Generic.List<object> objmenu= con["categoryList"] as System.Collections.Generic.List<object>;
			
			for(int i=0,j=objmenu.Count;i<j;i++)
			{
				System.Collections.IDictionary lobby= objmenu[i] as System.Collections.IDictionary;
				
				CategoryEntry memu=new CategoryEntry();
				
				memu.id=System.Convert.ToInt32(lobby["id"]);
				
				memu.Name=System.Convert.ToString(lobby["Name"]);
				
				memu.flashneed_id=System.Convert.ToInt32(lobby["flashneed_id"]);
				
				memu.minLv=System.Convert.ToInt32(lobby["minLv"]);
				
				CategoryManager.Ins.A(memu);
			}
			
		}
	}
	
	/// <summary>
	/// One row of the soul table: a star value with its activate and upgrade numbers.
	/// </summary>
	public class SoulStarEntry
	{
		public int star;
		public int activate;
		public int upgrade;
		
		public SoulStarEntry()
		{
		}
	}
}
