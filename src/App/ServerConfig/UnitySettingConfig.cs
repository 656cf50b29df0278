/*
 * Holds shop-related settings: small data classes for price formulas, stamina, friend, item pack,
 * hero pack and arena refresh values, plus ShopConfig, whose init reads one config dictionary
 * block by block into them. Each PriceFormula only stores the base, delta and increaseLimit
 * numbers of a block. Not every block supplies increaseLimit, and fields that are not read stay at
 * their defaults. ShopConfig.init also copies three stamina values into ChatService.Ins and
 * PlayerStats.Ins, so those singletons must exist when it runs, and they only hold the values as
 * of that call.
 */
namespace App.ServerConfig
{
	/// <summary>
	/// amount is read from the diamondToSta block itself; the other fields come from its price
	/// sub-block.
	/// </summary>
	public class DiamondToStaminaConfig
	{
		public int basePrice;
		public int delta;
		public int amount;
		public int max_times;
		
		public DiamondToStaminaConfig()
		{
		}
	}
	
	/// <summary>
	/// amountbase and amountdelta come from the coin block's amount sub-block, and the rest from
	/// its price sub-block.
	/// </summary>
	public class DiamondToCoinConfig
	{
		public int basePrice;
		public int delta;
		public int amountbase;
		public int amountdelta;
		public int max_times;
		
		public DiamondToCoinConfig()
		{
		}
	}
	
	/// <summary>
	/// Three numbers taken from a config price block; no price is computed in this class.
	/// </summary>
	public class PriceFormula
	{
		public int baseValue;
		public int delta;
		public int increaseLimit;
		public PriceFormula()
		{
		}
	}
	
	/// <summary>
	/// init and max come from different blocks of friendMax: general and buy.
	/// </summary>
	public class FriendLimitConfig
	{
		public int init;
		public int max;
		public PriceFormula buyPrice = new PriceFormula();
		public FriendLimitConfig()
		{
		}
	}
	
	public class ItemPackPage
	{
		public int page;
		public int price;
		public ItemPackPage()
		{
		}
	}
	
	/// <summary>
	/// increaseLimit for the stamina price is stored here, not in buyPrice.increaseLimit, which
	/// ShopConfig.init leaves at 0.
	/// </summary>
	public class StaminaSettings
	{
		public int recover_max;
		public int recover_cd;
		public int recover_num;
		public int increaseLimit;
		public PriceFormula buyPrice = new PriceFormula();
		public StaminaSettings()
		{
		}
	}
	
	public class ItemPackSettings
	{
		public int init;
		public int giveaway;
		/// <summary>
		/// page_have and page_count keep these defaults; ShopConfig.init does not read them.
		/// </summary>
		public int page_have = 20;
		public int page_count = 5;
		public System.Collections.Generic.List<ItemPackPage> list_cfg = new System.Collections.Generic.List<ItemPackPage>();
		public ItemPackSettings()
		{
		}
		
		/// <summary>
		/// Linear scan that returns the first entry whose page equals i, or null when none does.
		/// </summary>
		public ItemPackPage FindPage(int i)
		{
			for(int j=list_cfg.Count,k=0;k<j;k++)
			{
				ItemPackPage l=list_cfg[k];
				if(l.page == i)
				{
					return l;
				}
			}
			return null;
		}

		/// <summary>
		/// Gives the same result as FindPage(i).
		/// </summary>
		public ItemPackPage A(int i)
		{
			return FindPage(i);
		}
	}
	
	public class HeroPackSettings
	{
		public int init;
		public int incBeginLv;
		public int incEndLv;
		public int delta;
		public int maxCount;
		/// <summary>
		/// oneSendCount stays 1; ShopConfig.init reads neither it nor buyPrice.increaseLimit.
		/// </summary>
		public int oneSendCount = 1;
		public PriceFormula buyPrice = new PriceFormula();
		public HeroPackSettings()
		{
		}
	}
	
	public class ArenaRefreshSettings
	{
		public int maxTimes;
		public PriceFormula price = new PriceFormula();
		public ArenaRefreshSettings()
		{
		}
	}
	
	public class ShopConfig:ConfigBase
	{
		/// <summary>
		/// Null until init runs. init builds new objects for this field and diatoCoin each time, so
		/// references taken before a reload keep the old values, while the other settings objects
		/// are updated in place.
		/// </summary>
		public DiamondToStaminaConfig diatoSta;
		
		public DiamondToCoinConfig diatoCoin;
		
		public FriendLimitConfig friendCfg = new FriendLimitConfig();
		
		public ItemPackSettings itemPackCfg = new ItemPackSettings();
		
		public HeroPackSettings heroPackCfg = new HeroPackSettings();
		
		public PriceFormula revivePrice = new PriceFormula();

		public PriceFormula refreshDaily = new PriceFormula();
		
		public PriceFormula refreshEpic = new PriceFormula();
		
		public PriceFormula battlefieldSuperAtk = new PriceFormula();
		
		public StaminaSettings StaminaConfig = new StaminaSettings();
		
		public ArenaRefreshSettings ArenaRefreshConfig = new ArenaRefreshSettings();
		
		/// <summary>
		/// The default 3 is overwritten from the maxTime value of revivePrice.
		/// </summary>
		public int max_buy_life_time = 3;
		
		public ShopConfig()
		{
		}
		
		/// <summary>
		/// base.init() is not called. Every block is read through explicit casts, so a missing or
		/// non-dictionary block throws and leaves the fields after it unread.
		/// </summary>
		public override void init()
		{
			diatoSta = new DiamondToStaminaConfig();
			
			diatoCoin = new DiamondToCoinConfig();

			System.Collections.IDictionary local=(System.Collections.IDictionary)App.GameFlags.ConfigReader.A(config);
			
			System.Collections.IDictionary sta=(System.Collections.IDictionary)local["diamondToSta"];
			
			System.Collections.IDictionary coin=(System.Collections.IDictionary)local["diamondToCoin"];
			
			System.Collections.IDictionary pricesta=(System.Collections.IDictionary)sta["price"];
			
			System.Collections.IDictionary pricecoin=(System.Collections.IDictionary)coin["price"];
			
			System.Collections.IDictionary amount=(System.Collections.IDictionary)coin["amount"];
			
			diatoSta.basePrice = System.Convert.ToInt32(pricesta["base"]);
			
			diatoSta.delta = System.Convert.ToInt32(pricesta["delta"]);
			
			diatoSta.amount = System.Convert.ToInt32(sta["amount"]);
			
			// The stamina purchase limit comes from the price block's increaseLimit and is stored
			// as max_times.
			diatoSta.max_times = System.Convert.ToInt32(pricesta["increaseLimit"]);
			
			diatoCoin.basePrice = System.Convert.ToInt32(pricecoin["base"]);
			
			diatoCoin.delta = System.Convert.ToInt32(pricecoin["delta"]);
			
			diatoCoin.amountbase= System.Convert.ToInt32(amount["base"]);
			
			diatoCoin.max_times = System.Convert.ToInt32(pricecoin["increaseLimit"]);
			
			diatoCoin.amountdelta = System.Convert.ToInt32(amount["delta"]);
			
			System.Collections.IDictionary friend=(System.Collections.IDictionary)local["friendMax"];
			
			System.Collections.IDictionary frtgeneral=(System.Collections.IDictionary)friend["general"];
			
			System.Collections.IDictionary frtbuy=(System.Collections.IDictionary)friend["buy"];
			
			System.Collections.IDictionary frtprice=(System.Collections.IDictionary)frtbuy["price"];
			
			// max comes from the buy block and init from general; buyPrice.increaseLimit is not
			// read and stays 0.
			friendCfg.max = System.Convert.ToInt32(frtbuy["max"]) ;  
			friendCfg.init = System.Convert.ToInt32(frtgeneral["init"]) ; 
			friendCfg.buyPrice.baseValue = System.Convert.ToInt32(frtprice["base"]) ; 
			friendCfg.buyPrice.delta = System.Convert.ToInt32(frtprice["delta"]) ; 
			
			System.Collections.IDictionary pack=(System.Collections.IDictionary)local["packageMax"];
			
			System.Collections.IDictionary itemgeneral=(System.Collections.IDictionary)pack["general"];
			
			object itembuyobj= pack["buy"];
			
			System.Collections.Generic.List<object> buyitem= itembuyobj as System.Collections.Generic.List<object>;

			itemPackCfg.init = System.Convert.ToInt32(itemgeneral["init"]) ; 
			itemPackCfg.giveaway = System.Convert.ToInt32(itemgeneral["giveaway"]) ; 
			// Cleared first, so a reload replaces the pages instead of appending to them.
			itemPackCfg.list_cfg.Clear();
			for(int t=buyitem.Count,w=0;w<t;w++)
			{
				System.Collections.IDictionary buyitemtemp= (System.Collections.IDictionary)buyitem[w];
				ItemPackPage itemCP = new ItemPackPage();
				itemCP.page = System.Convert.ToInt32(buyitemtemp["page"]);
				itemCP.price = System.Convert.ToInt32(buyitemtemp["price"]);	
				itemPackCfg.list_cfg.Add(itemCP);
			}
			
			System.Collections.IDictionary hero=(System.Collections.IDictionary)local["heroMax"];
			
			System.Collections.IDictionary herogeneral=(System.Collections.IDictionary)hero["general"];
			
			System.Collections.IDictionary herobuy=(System.Collections.IDictionary)hero["buy"];
			
			System.Collections.IDictionary heroprice=(System.Collections.IDictionary)herobuy["price"];
			
			heroPackCfg.init = System.Convert.ToInt32(herogeneral["init"]);
			heroPackCfg.incBeginLv = System.Convert.ToInt32(herogeneral["incBeginLv"]);
			heroPackCfg.incEndLv = System.Convert.ToInt32(herogeneral["incEndLv"]);
			heroPackCfg.delta = System.Convert.ToInt32(herogeneral["delta"]);
			heroPackCfg.buyPrice.baseValue = System.Convert.ToInt32(heroprice["base"]);
			heroPackCfg.buyPrice.delta = System.Convert.ToInt32(heroprice["delta"]);
			// maxCount comes from buy.max; no increaseLimit is read from heroprice.
			heroPackCfg.maxCount = System.Convert.ToInt32(herobuy["max"]);
			
			System.Collections.IDictionary revive=(System.Collections.IDictionary)local["revivePrice"];
			
			revivePrice.baseValue = System.Convert.ToInt32(revive["base"]);
			
			revivePrice.delta = System.Convert.ToInt32(revive["delta"]);
			
			revivePrice.increaseLimit = System.Convert.ToInt32(revive["increaseLimit"]);
			
			max_buy_life_time = System.Convert.ToInt32(revive["maxTime"]);

			System.Collections.IDictionary dailypri=(System.Collections.IDictionary)local["refreshDaily"];
			
			// refreshDaily and battlefieldSuperAtk read only base and delta; refreshEpic also
			// reads increaseLimit.
			refreshDaily.baseValue = System.Convert.ToInt32(dailypri["base"]);
			
			refreshDaily.delta = System.Convert.ToInt32(dailypri["delta"]);

			System.Collections.IDictionary epicpri=(System.Collections.IDictionary)local["refreshEpic"];
			
			refreshEpic.baseValue = System.Convert.ToInt32(epicpri["base"]);
			
			refreshEpic.delta = System.Convert.ToInt32(epicpri["delta"]);
			
			refreshEpic.increaseLimit = System.Convert.ToInt32(epicpri["increaseLimit"]);

			System.Collections.IDictionary pvppri=(System.Collections.IDictionary)local["battlefieldSuperAtk"];
			
			battlefieldSuperAtk.baseValue = System.Convert.ToInt32(pvppri["base"]);
			
			battlefieldSuperAtk.delta = System.Convert.ToInt32(pvppri["delta"]);
			
			System.Collections.IDictionary jullydata=(System.Collections.IDictionary)local["sp"];
			
			System.Collections.IDictionary julygen=(System.Collections.IDictionary)jullydata["general"];
			
			System.Collections.IDictionary julybuy=(System.Collections.IDictionary)jullydata["buy"];
			
			// The sp block fills StaminaConfig: recover_max and recover_cd from general, and
			// recover_num and the price from buy.
			StaminaConfig.recover_max = System.Convert.ToInt32(julygen["recover_max"]);
			
			StaminaConfig.recover_cd = System.Convert.ToInt32(julygen["recover_cd"]);
			
			StaminaConfig.recover_num = System.Convert.ToInt32(julybuy["recover_num"]);
			
			System.Collections.IDictionary julyprice=(System.Collections.IDictionary)julybuy["price"];
			
			StaminaConfig.buyPrice.baseValue = System.Convert.ToInt32(julyprice["base"]);
			
			StaminaConfig.buyPrice.delta = System.Convert.ToInt32(julyprice["delta"]);
			
			StaminaConfig.increaseLimit = System.Convert.ToInt32(julyprice["increaseLimit"]);
			
			// These three copies are taken only here. Later changes to StaminaConfig do not reach
			// ChatService.Ins or PlayerStats.Ins until init runs again.
			App.GameFlags.ChatService.Ins.onceBuyJndCount = StaminaConfig.recover_num;
			
			Attributes.PlayerStats.Ins.sp_reflash_time = StaminaConfig.recover_cd;
			
			Attributes.PlayerStats.Ins.ap_max = StaminaConfig.recover_max;
			
			System.Collections.IDictionary jjcdata=(System.Collections.IDictionary)local["arenaRefresh"];
			
			ArenaRefreshConfig.price.baseValue = System.Convert.ToInt32(jjcdata["base"]);
			
			ArenaRefreshConfig.price.delta = System.Convert.ToInt32(jjcdata["delta"]);
			
			// arenaRefresh has no nested price block: its base and delta go to price, and its
			// increaseLimit becomes maxTimes, leaving price.increaseLimit at 0.
			ArenaRefreshConfig.maxTimes = System.Convert.ToInt32(jjcdata["increaseLimit"]);
			
		}
	}
}
