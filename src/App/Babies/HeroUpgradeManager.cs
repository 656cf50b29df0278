/*
 * Runs client-side upgrade sessions for a hero's level and skills, keeps snapshots of heraldry
 * equipment and baby battle order, and sends the matching server requests. BeginHeroUpgrade and
 * BeginSkillUpgrade record baseline values so RestoreHero or a failed reply can roll back, while
 * AddFood builds up pending exp items that UseExpItem turns into a request. BackupEquip and
 * BackupBaby store state as strings; SaveEquip, UseBaby and SaveBabyChange rebuild those strings
 * and send only when they differ from the snapshot. Static reply methods route network callbacks
 * to the singleton, whose handlers apply or revert server results and may notify CB_Obj by
 * SendMessage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using App.Inventory;
using Equipment;
using BattleModel;
using AiOrders;
using Attributes;
using Events;

namespace App.Babies
{
	public class HeroUpgradeManager
	{
		/// <summary>
		/// Snapshot filled by BackupEquip; its curHeraldry is compared by reference with the
		/// manager's current heraldry.
		/// </summary>
		public HeraldryProxy theHeraldryProxy = new HeraldryProxy();
		public HeroData proxyHost = null;
		public SkillData proxySkill = null;
		/// <summary>
		/// Baseline level and exp from BeginHeroUpgrade, written back by RestoreHero.
		/// </summary>
		public int oriLvl = 0;
		public int oriExp = 0;
		/// <summary>
		/// Baseline skill level: UpgradeSkill refuses to send when it is unchanged, and a failed
		/// reply reverts to it.
		/// </summary>
		public int oriSkillLvl = 0;
		public int proxy_skill_lvl = 0;
		/// <summary>
		/// String from Get_Heraldry_Str at the last BackupEquip; stays null until then.
		/// </summary>
		public string backup_equip = null;
		/// <summary>
		/// Battle order key; a successful save reply replaces it with the key that was sent.
		/// </summary>
		public string backup_baby = null;
		/// <summary>
		/// Neither SaveBabyChange nor UseBaby sends unless this is true, and both clear it before
		/// comparing keys.
		/// </summary>
		public bool is_baby_change = false;
		/// <summary>
		/// Pending exp items, kept as one stack per item id by AddFood.
		/// </summary>
		List<FoodStack> foodsCounts =new List<FoodStack>();
		static HeroUpgradeManager mHeroHelper = null ;
		/// <summary>
		/// Created lazily on first access; the static reply handlers reach the instance through
		/// here.
		/// </summary>
		public static HeroUpgradeManager Instance
		{
			get
			{
				if(mHeroHelper == null )
				{
					mHeroHelper = new HeroUpgradeManager();
				}
				return mHeroHelper;
			}
		}
		/// <summary>
		/// Notified after exp and notify replies, but only when both the object and a non-empty
		/// function name are set.
		/// </summary>
		public GameObject CB_Obj = null;
		public string CB_Fun = string.Empty;
		/// <summary>
		/// Clears only the host and pending food; baseline values, proxySkill and snapshots are
		/// kept.
		/// </summary>
		public void Reset()
		{
			proxyHost = null;
			foodsCounts.Clear();
		}
		
		/// <summary>
		/// Call this before changing the host's level or exp so that RestoreHero has values to
		/// return to.
		/// </summary>
		public void BeginHeroUpgrade(HeroData _proxyHost)
		{
			proxyHost = _proxyHost;
			oriLvl =proxyHost.lvl;
			oriExp = proxyHost.exp;
		}
		public void BeginSkillUpgrade(HeroData _proxyHost,SkillData _proxySkill)
		{
			proxyHost = _proxyHost;
			proxySkill = _proxySkill;
			oriSkillLvl = _proxySkill.lvl;
		}
		/// <summary>
		/// Returns pending items to the backpack, then clears the list so a second call cannot
		/// return them twice; level, exp and equipment are reset only when a host is set.
		/// </summary>
		public void RestoreHero()
		{
			BackpackManager.Instance.RestoreFoods(foodsCounts);
			foodsCounts.Clear();
			if(proxyHost!= null)
			{
				proxyHost.lvl = oriLvl;
				proxyHost.exp = oriExp;
				proxyHost.OperateEquip(HeraldryEquipManager.Instance.list_equips);// 把用过的装备还回去了
			}
		}
		/// <summary>
		/// Linear search by item id that merges into an existing stack; a negative _add is not
		/// checked, so a stack can drop to zero or below and still stay in the list.
		/// </summary>
		public void AddFood(ItemEntry _food,int _add)
		{
			int i = foodsCounts.Count;
			FoodStack fc = null;
			for (int j = 0 ; j< i ;j++) {
				FoodStack f =foodsCounts[j];
				if(f.food.itemRef.id == _food.itemRef.id )
				{
					fc = f;
				}
			}
			if(fc != null )
			{
				fc.count += _add;
			}else{
				fc = new FoodStack();
				fc.food = _food ;
				fc.count = _add;
				foodsCounts.Add(fc);
			}
		}
		/// <summary>
		/// 取得宝宝的出战顺序信息
		/// </summary>
		/// <returns>The baby state.</returns>
		public string GetBabyKey()
		{
			// Joins the battle baby uuids with "_" and writes "0" for empty slots; for example [A,
			// null, B] gives "A_0_B", and an empty list gives "".
			List<HeroData> ls = BabyPackManager.Ins.list_fightBabys;
			int n = ls.Count ; 
			string ret = string.Empty;
			for (int i = 0 ; i< n ;i++) {
				if(i>0)
				{
					ret +="_";
				}
				HeroData baby = ls[i];
				if(baby!= null)
				{
					string uuiStr =baby.uuid;
					ret +=uuiStr;
				}else
				{
					ret +="0";
				}
			}
			
			return ret;
		}
		
		public void BackupBaby()
		{
			backup_baby = GetBabyKey();
		}
		
		/// <summary>
		/// A null backup_baby compares unequal to any non-null key, so the first save after the
		/// flag is set always sends.
		/// </summary>
		public void SaveBabyChange()
		{
			if(is_baby_change)
			{
				is_baby_change = false;
			}
			else
			{
				return;
			}
			string bb = GetBabyKey();
			if(bb.CompareTo(backup_baby) != 0 )
			{
				
				ServerRequest pkg = new ServerRequest();
				pkg.id = NetworkManager.Ins.getPKGId();
				pkg.cmd = "hero";
				pkg.method = "saveStatus";
				pkg.data = bb;
				pkg.SetCallback(new DataCallback(OnBabySavedReply));
				NetworkManager.Ins.SendPkg(pkg);
			}
		}
		
		public void SetProxySkillLevel(int lvl)
		{
			proxy_skill_lvl = lvl;
		}
		
		
		/// <summary>
		/// Sorts foodsCounts in place by descending item id and writes id_count pairs; for example
		/// stacks {id 3 ×2, id 7 ×1} give "7_1_3_2".
		/// </summary>
		string GetFoodStat()
		{
			List<FoodStack> ls = foodsCounts;
			ls.Sort(delegate(FoodStack tls1, FoodStack tls2){
				return tls2.food.itemRef.id - tls1.food.itemRef.id;
			});
			int n = ls.Count ; 
			string ret = string.Empty;
			for (int i = 0 ; i< n ;i++) {
				if(i>0)
				{
					ret +="_";
				}
				FoodStack f = ls[i];
				ret +=f.food.itemRef.id.ToString()+"_"+f.count.ToString();
			}
			
			return ret;
		}
		
		/// <summary>
		///	 宝宝吃经验丹 
		/// </summary>
		public int UseExpItem()
		{
			if(proxyHost == null)
			{
				return -2;
			}
			if(foodsCounts.Count <= 0 )
			{
				return -1;
			}
			
			int curid= NetworkManager.Ins.getPKGId();
			ServerRequest pkg = new ServerRequest();
			pkg.id = curid;
			pkg.method = "useExpItem";
			pkg.cmd = "troop";
			pkg.data =proxyHost.GetUID() + ","+GetFoodStat();
			pkg.SetCallback(new DataCallback(OnExpUseReply));
			NetworkManager.Ins.Send(pkg);
			Loading.Ins.StartLoading();
			return 0;
		}
		/// <summary>
		/// Only refreshes the equipment snapshot and always returns 0.
		/// </summary>
		public int RefreshHeraldry()
		{
			BackupEquip();
			return 0;
		}
		/// <summary>
		/// Returns -1 when heraldry and equipment match the snapshot; otherwise sends the current
		/// heraldry string and returns 0.
		/// </summary>
		public int SaveEquip()
		{
			bool is_same = CheckBabyIsSame();
			if(is_same)
			{
				return -1;
			}
			string sstr = Get_Heraldry_Str();
			ServerRequest pkg = new ServerRequest();
			pkg.id = NetworkManager.Ins.getPKGId();
			pkg.cmd = "hallow";
			pkg.method = "saveStatus";
			pkg.data =sstr;
			pkg.SetCallback(new DataCallback(OnNotifyReply));
			NetworkManager.Ins.Send(pkg);
			Loading.Ins.StartLoading();
			return 0;
		}
		/// <summary>
		/// Returns 0 both when the change flag was unset and when a request is sent, and -1 when
		/// the key equals backup_baby.
		/// </summary>
		public int UseBaby()
		{
			if(is_baby_change)
			{
				is_baby_change = false;
			}
			else
			{
				return 0;
			}
			string bb = GetBabyKey();
			if(bb.CompareTo(backup_baby) == 0 )
			{
				return -1;
			}
			
			ServerRequest pkg = new ServerRequest();
			pkg.id = NetworkManager.Ins.getPKGId();
			pkg.cmd = "hero";
			pkg.method = "saveStatus";
			pkg.data = bb;
			pkg.SetCallback(new DataCallback(OnEquipSavedReply));
			NetworkManager.Ins.Send(pkg);
			return 0;
		}
		
		/// <summary>
		/// 保存备份
		/// </summary>
		public void BackupEquip()
		{
			theHeraldryProxy.curHeraldry = HeraldryEquipManager.Instance.curHeraldryBase;
			Dictionary<int,Heraldry> del_dic = HeraldryEquipManager.Instance.dic_heraldrys;
			foreach(KeyValuePair<int,Heraldry> pint2da in del_dic)
			{
				int k = pint2da.Key;
				Heraldry da =pint2da.Value;
				List<EquipData> ls = da.list_equip;
				HeraldryState p = null;
				if(theHeraldryProxy.dic_heraldrys.ContainsKey(k))
				{
					p =theHeraldryProxy.dic_heraldrys[k];
				}
				else
				{
					p = new HeraldryState();
					theHeraldryProxy.dic_heraldrys.Add(k,p);
				}
				p.list_uuid.Clear();
				int ne =ls.Count ;
				for(int j =0 ;j<ne;j++)
				{
					EquipData ie = ls[j];
					p.list_uuid.Add(ie.uuid);
				}
			}
			backup_equip =Get_Heraldry_Str();
			Debug.Log("装备备份为：  "+backup_equip);
		}
		
		/// <summary>
		/// 取得纹章装备信息
		/// </summary>
		string Get_Heraldry_Str()
		{
			string bstr = string.Empty;
			// 我穿的纹章
			int curh = 0;
			if(theHeraldryProxy.curHeraldry != HeraldryEquipManager.Instance.curHeraldryBase )
			{
				if(HeraldryEquipManager.Instance.curHeraldryBase != null)
				{
					curh =HeraldryEquipManager.Instance.curHeraldryBase.refData.id;
				}
				else
				{
					curh = 0;
				}
			}else
			{
				if(HeraldryEquipManager.Instance.curHeraldryBase != null)
				{
					curh =HeraldryEquipManager.Instance.curHeraldryBase.refData.id;
				}
			}
			bstr +=curh.ToString();
			bstr +=",";
			
			Dictionary<int,Heraldry> local_dic = HeraldryEquipManager.Instance.dic_heraldrys;
			
			int p = 0;
			string ustr = string.Empty;
			foreach(KeyValuePair<int,Heraldry> pint2da in local_dic)
			{
				if(p>0)
				{
					ustr +=";";
				}
				p++;
				int k = pint2da.Key;
				Heraldry da =pint2da.Value;
				List<EquipData> ls = da.list_equip;
				
				string tst = k.ToString();
				int ne =ls.Count ;
				for(int j =0 ;j<ne;j++)
				{
					tst +="_";
					tst += ls[j].uuid;
				}
				ustr += tst;
			}
			
			bstr +=ustr;
			return bstr;
		}
		/// <summary>
		/// 检查纹章是否改变了
		/// </summary>
		/// <returns><c>true</c> if this instance is same hallow; otherwise, <c>false</c>.</returns>
		bool CheckBabyIsSame()
		{
			if(theHeraldryProxy.curHeraldry != HeraldryEquipManager.Instance.curHeraldryBase )
			{
				return false;
			}
			
			string bstr =Get_Heraldry_Str();
			Debug.Log("新装备为 ：  "+bstr); 
			
			if(backup_equip != bstr)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		///	 技能升级 ，发送升级请求 
		/// </summary>
		public int UpgradeSkill()
		{
			if(proxyHost == null)
			{
				return -2;
			}
			if(oriSkillLvl == proxySkill.lvl)
			{
				return -1;
			}
			int curid= NetworkManager.Ins.getPKGId();
			ServerRequest pkg = new ServerRequest();
			pkg.id = curid;
			pkg.method = "skillUp";
			pkg.cmd = "hero";
			// heroUid skillId lvWas lvNow
			pkg.data =proxyHost.uuid + ","
					+proxySkill.ID.ToString() + ","
					+oriSkillLvl.ToString() + ","
					+proxySkill.lvl.ToString();
			pkg.SetCallback(new DataCallback(OnSkillUpgradeReply));
			NetworkManager.Ins.Send(pkg);
			Loading.Ins.StartLoading();
			return 0;
		}
		
		
		/// <summary>
		/// On success the local level is kept unless the server reports a different one, which is
		/// then applied; on failure the skill reloads at oriSkillLvl.
		/// </summary>
		public void OnSkillUpgradeResult(int code ,System.Collections.IDictionary response , ServerRequest pkg)
		{
			Loading.Ins.StopLoading();
			UISkillUpgrade.Ins.HideSkillUpgradePanel();
			if(code == 0 )
			{
				int skillLvl = Convert.ToInt32(response["lvl"]);
				if(skillLvl != proxySkill.lvl )
				{
					Debug.LogError("技能升级错误： 只能升级到： "+skillLvl);
					proxySkill.Callbackrefdata(proxySkill.quality,skillLvl);
				}
			}
			else if(proxySkill != null)
			{
				proxySkill.Callbackrefdata(proxySkill.quality,oriSkillLvl);
			}
		}
		
		/// <summary>
		/// On success the server's level and exp are adopted, and pending items are cleared only
		/// when the server's remaining-items string matches GetFoodStat. On failure the hero is
		/// restored, and codes 1 to 3 each show their own notice.
		/// </summary>
		public void OnExpUseResult(int code , System.Collections.IDictionary response , ServerRequest pkg)
		{
			Loading.Ins.StopLoading();
			if(code == 0 )
			{
				
				int petLvl = Convert.ToInt32(response["lvl"]);
				int petExp = Convert.ToInt32(response["exp"]);
				string itemsleft = Convert.ToString(response["items"]);
				if(petLvl != proxyHost.lvl )
				{
					Debug.LogError("吃经验丹升级错误: "+ proxyHost.nickName);
				}
				if(petExp!= proxyHost.exp)
				{
					Debug.LogError("吃经验丹升级错误: "+ proxyHost.nickName);
				}
				proxyHost.lvl = petLvl;
				proxyHost.exp = petExp;
				string str =GetFoodStat();
				if(str != itemsleft)
				{
					Debug.LogError("吃经验丹升级错误,经验丹数量不dui : "+ proxyHost.nickName);

				}else{
					foodsCounts.Clear();
				}
			}else
			{
				RestoreHero();
				if(code == 1)
				{
					NoticeMsg.Ins.CallNoticeMsg1Prefab ("升级失败", 0);
				}
				if(code == 2)
				{
					NoticeMsg.Ins.CallNoticeMsg1Prefab ("道具不足、升级失败", 0);
				}
				if(code == 3 )
				{
					NoticeMsg.Ins.CallNoticeMsg1Prefab ("不能再升级、升级失败", 0);
				}
			}
			if(CB_Obj != null && CB_Fun != string.Empty)
			{
				CB_Obj.SendMessage(CB_Fun,SendMessageOptions.DontRequireReceiver);
			}
		}
		public void OnNotifyComplete(int code , System.Collections.IDictionary response , ServerRequest pkg)
		{
			if(CB_Obj != null && CB_Fun != string.Empty)
			{
				CB_Obj.SendMessage(CB_Fun,SendMessageOptions.DontRequireReceiver);
			}
		}
		/// <summary>
		/// Storing the sent key as the new backup makes later comparisons see no change until the
		/// order moves again.
		/// </summary>
		public void OnBabySaved(int code , System.Collections.IDictionary response , ServerRequest pkg)
		{
			if(code == 0 )
			{
				string ts = pkg.data;
				backup_baby = ts;
			}else
			{
				Debug.LogError("保存宝宝出战失败");
			}
		}
		public static void OnSkillUpgradeReply(int code , System.Collections.IDictionary response , ServerRequest pkg)
		{
			Instance.OnSkillUpgradeResult(code,response,pkg);
		}
		public static void OnExpUseReply(int code , System.Collections.IDictionary response , ServerRequest pkg)
		{
			
			Instance.OnExpUseResult(code,response,pkg);
		}
		public static void OnNotifyReply(int code , System.Collections.IDictionary response , ServerRequest pkg)
		{
			Instance.OnNotifyComplete(code,response,pkg);
		}
		
		public static void OnBabySavedReply(int code , System.Collections.IDictionary response , ServerRequest pkg)
		{
			Instance.OnBabySaved(code,response,pkg);
		}
		
		/// <summary>
		/// Stops the loading indicator, then uses the same handling as the baby save reply.
		/// </summary>
		public static void OnEquipSavedReply(int code , System.Collections.IDictionary response , ServerRequest pkg)
		{
			Loading.Ins.StopLoading();
			Instance.OnBabySaved(code,response,pkg);
		}
		
	}
	
	/// <summary>
	/// One pending item and how many of it to use.
	/// </summary>
	public class FoodStack{
		public ItemEntry food = null;
		public int count = 0;
	}

/// <summary>
/// Snapshot of the worn heraldry and the equipment uuids for each heraldry key.
/// </summary>
public class HeraldryProxy{
	public Heraldry curHeraldry = null;
	public Dictionary<int,HeraldryState> dic_heraldrys = new Dictionary<int, HeraldryState>();
}}
