/*
 * Holds the player character's battle data on top of Baby: currency fields, stamina timing, rune
 * and fight-soul counts in _Resource, the VIP level and the guide step. Login code feeds server
 * dictionaries through the Load* methods, which fill these fields and then recompute fight value
 * and sleeve-baby slots. Resources are addressed by integer type ids: the small ids named by the
 * Res constants map to fields, and ids from ResRuneStart up go to _Resource.dic_rune.
 * GetResourceValue, TrySpendResource and AddResource all share these constants. Upgrade methods
 * for skills, equipment and babies spend their costs through TrySpendResource, then call RefreshUI
 * and RefreshFightValue so the UI and the combat value follow the new state.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Equipment;

using App.Inventory;

using BattleModel;

using Attributes;

using Interface;

using App.GameFlags;

using App.ServerConfig;

using Battle;

using Game.Core;


namespace App.Babies
{
    /// <summary>
    /// 玩家战斗数据类
    /// </summary>
    public class MainRole : Baby
    {
        #region 属性相关
        /// <summary>
        /// Resource type ids shared by GetResourceValue, TrySpendResource and AddResource. No
        /// constant uses 7, so AddResource logs an error for it and GetResourceValue falls through
        /// to the rune lookup, which returns 0 unless dic_rune holds that key.
        /// </summary>
        private const int ResCoin = 1;
        private const int ResRepute = 2;
        private const int ResMerit = 3;
        private const int ResDiamond = 4;
        private const int ResStamina = 5;
        private const int ResFightSoul = 6;
        private const int ResUnionCoin = 8;
        private const int ResYzCoin = 9;
        /// <summary>
        /// parseResource reads the ids in [ResRuneStart, ResRuneEnd) from the "ore" table and the
        /// ids in [ResRuneEnd, ResScrollEnd) from the "scroll" table. Both ranges exclude their
        /// upper bound: 5000 to 5004 and 5005 to 5009. TrySpendResource and AddResource send every
        /// id at or above ResRuneStart to dic_rune.
        /// </summary>
        private const int ResRuneStart = 5000;
        private const int ResRuneEnd = 5005;
        private const int ResScrollEnd = 5010;
        /// <summary>
        /// Read from the "ore" table alongside the rune range but stored separately, because it
        /// lies outside that loop's bounds.
        /// </summary>
        private const int ResRuneFightSoul = 5085;

        /// <summary>
        /// 金币
        /// </summary>
        public int coin;
        /// <summary>
        /// 体力
        /// </summary>
        public int sta;
        /// <summary>
        /// 体力最大值
        /// </summary>
        public int sta_max = 120;
        /// <summary>
        /// 钻石
        /// </summary>
        public int diamond;
        /// <summary>
        /// 声望
        /// </summary>
        public int repute;
        /// <summary>
        /// 功勋
        /// </summary>
        public int merit;
        /// <summary>
        /// 战魂
        /// </summary>
        public int fightSoul;
        /// <summary>
        /// 公会币
        /// </summary>
        public int unionCoin;
        /// <summary>
        /// 元智点
        /// </summary>
        public int yzCoin;


        /// <summary>
        /// Set from "vip_level" in LoadRoleData and copied into VipService.Instance at the same
        /// moment, so the two values match after login.
        /// </summary>
        public int VipLevel;

        /// <summary>
        /// Exposed only through SkillJndValue.
        /// </summary>
        private int skillJnd;       //静能


        /// <summary>
        /// Per-type store for rune counts (dic_rune) and fight-soul counts (dic_fight_soul). The
        /// constructor creates it with defaults. parsefightSoulInitData only updates keys that are
        /// already present, so the defaults decide which fight-soul types exist.
        /// </summary>
        public FightSoulBook _Resource;
        /// <summary>
        /// 角色战斗力计算
        /// </summary>
        public int fightValue;

        /// <summary>
        /// 角色UI更新监听
        /// </summary>
        public List<lgCheckUpdate> list_event_me = new List<lgCheckUpdate>();
        /// <summary>
        /// 宝宝UI更新监听
        /// </summary>
        public List<lgCheckUpdate> list_event_baby = new List<lgCheckUpdate>();
        /// <summary>
        /// Filled from "world_id" in LoadRoleData.
        /// </summary>
        public int world_id;

        /// <summary>
        /// All three Net*Init flags are reset to false in the constructor.
        /// </summary>
        public bool isNetRoleInit;
        public bool isNetEquipInit;     //角色初始装备有没有 初始化 
        public bool isNetSkillInit;       //角色初始天赋和技能有没有 初始化
        public bool isMapInit;

        /// <summary>
        /// Holds the same job value that LoadRoleData writes into the inherited job field.
        /// </summary>
        public JobKind thisJob;

        /// <summary>
        /// Raw "guide" string from the server. SetGuideStep updates it locally and then sends it
        /// back.
        /// </summary>
        public string guide_step;


        #endregion
        /// <summary>
        /// Building a MainRole also marks it is_call and asks TeamManager to initialise its
        /// captain, so construction touches that singleton.
        /// </summary>
        public MainRole()
            : base()
        {

            _Resource = new FightSoulBook();
            _Resource.InitDefaults();

            isNetRoleInit = false;
            isNetEquipInit = false;
            isNetSkillInit = false;
            sta_max = 120;

            is_call = true;
            TeamManager.Instance.EnsureCaptainInit();
        }


        public Event m_FunInfoUpdate;       //因为有太多地方要改变 所以写这个公共的事件
        /// <summary>
        /// 定时恢复体力
        /// </summary>
        public void TickStamina()
        {
            // Only delegates. The caller must invoke it on a regular basis for the timer in
            // RegenStamina to advance.
            RegenStamina();
        }
        public void Placeholder()
        {
        }

        public int SkillJndValue
        {
            get { return skillJnd; }
            set { skillJnd = value; }
        }

        /// <summary>
        /// Timestamp in the offset time base of RegenStamina, that is Time.time plus
        /// lastStaUpdateTime, marking the last tick that granted stamina.
        /// </summary>
        public float lastUpdateTime = 0;     //最后一次 刷新体力的时间
        /// <summary>
        /// Server value "sta_update_time" from LoadRoleData. It is added to Time.time so the
        /// regeneration clock continues from the server's reference point.
        /// </summary>
        public int lastStaUpdateTime = 0; //最后刷新体力的时间
        public int staUpdateTime = 300; //多少秒增加一次体力
        public int oneStaAdd = 1;   //多少体力 增加一次体力
        public int maxStaCount = 120;   //增加到多少体力 停止增加

        public GameObject CB_SkillJnd;
        public string CB_SkillJndFun = string.Empty;

        /// <summary>
        /// Grants once per staUpdateTime seconds while sta is below maxStaCount. For example, with
        /// lastStaUpdateTime 1000 and Time.time 50, time is 1050. Because lastUpdateTime starts at
        /// 0, 1050 - 0 &gt;= 300, so lastUpdateTime becomes 1050 and oneStaAdd goes to AddResource.
        /// Any call before time reaches 1350 returns early. The cap compares against maxStaCount,
        /// not sta_max.
        /// </summary>
        public void RegenStamina()
        {
            if (sta >= maxStaCount)
            {
                return;
            }
            // The timestamp is advanced before the grant. A tick that passes the interval always
            // restarts the window from now, even if many intervals were missed, so at most one
            // grant happens per call.
            float time = Time.time + lastStaUpdateTime;

            if (time - lastUpdateTime >= staUpdateTime)
            {
                lastUpdateTime = time;
            }
            else
            {
                return;
            }
            AddResource(ResStamina, oneStaAdd);
        }

        /// <summary>
        /// Returns whole seconds between time and the 1970-01-01 epoch converted into the local
        /// zone, truncated to int by the cast.
        /// </summary>
        int GetTimeStamp(DateTime time)
        {
            DateTime dt_1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            TimeSpan toNow = time - dt_1970;

            return (int)toNow.TotalSeconds;
        }




        /// <summary>
        /// 主角升级了，通知相关逻辑 
        /// </summary>
        /// <param name="_lvl"></param>
        protected override void OnLevelUp(int _lvl)
        {
            // Order on level-up: refresh props, recompute fight value with the current heraldry
            // equips, broadcast to role listeners, then raise the coin cap and recompute open
            // sleeve slots for the new lvl.
            full_PropMgr();
            Debug.Log("主角升级了,宝宝ID： " + uuid);

            calcFightingValue(HeraldryEquipManager.Instance.list_equips);

            UpdateMeUI();

            //更新银币上限
            updateCoinMax();

            //检测袖带宝宝
            RefreshSleeveBabyCount();
        }
        /// <summary>
        /// 广播宝宝的UI更新事件
        /// </summary>
        public void UpdateBabyUI()
        {
            // Iterates the listener list of PlayerManager.Ins.theMe, not of this instance, so any
            // MainRole notifies the current player's listeners. A listener that adds or removes
            // itself from the list inside CB_UpdateUI makes the foreach throw
            // InvalidOperationException.
            foreach (lgCheckUpdate updateBaby in PlayerManager.Ins.theMe.list_event_baby)
            {
                updateBaby.CB_UpdateUI();
            }
        }
        /// <summary>
        /// 广播角色UI更新事件
        /// </summary>
        public void UpdateMeUI()
        {
            // Same pattern as UpdateBabyUI, over theMe.list_event_me. The same rule applies: do
            // not change the list from inside a callback.
            foreach (lgCheckUpdate updateMe in PlayerManager.Ins.theMe.list_event_me)
            {
                updateMe.CB_UpdateUI();
            }
        }
        /// <summary>
        /// 初始化一个玩家的基本信息
        /// </summary>
        /// <param name="_data"></param>
        /// <returns></returns>
        public bool LoadRoleData(IDictionary _data)
        {
            // When keys are missing from the IDictionary indexer they come back as null.
            // Convert.ToInt32(null) gives 0 for the numeric fields, but ToString() on a missing
            // "name", "num" or "guide" throws NullReferenceException. A non-numeric string value
            // throws FormatException.
            string _name = _data["name"].ToString();
            string _uuid = _data["num"].ToString();
            int _job = Convert.ToInt32(_data["role"]);
            int _lvl = Convert.ToInt32(_data["level"]);
            int _quality = Convert.ToInt32(_data["quality"]);
            int _exp = Convert.ToInt32(_data["exp"]);
            int _coin = Convert.ToInt32(_data["coin"]);
            int _merit = Convert.ToInt32(_data["merit"]);
            int _repute = Convert.ToInt32(_data["repute"]);
            int _stamina = Convert.ToInt32(_data["sta"]);
            int _diamond = Convert.ToInt32(_data["diamond"]);
            int _world_id = Convert.ToInt32(_data["world_id"]);
            int _sta_update_time = Convert.ToInt32(_data["sta_update_time"]);
            int _world_time = Convert.ToInt32(_data["world_time"]);
            int _qlevel = Convert.ToInt32(_data["qlevel"]);
            int _vip = Convert.ToInt32(_data["vip_level"]);   //vip 等级

            // The job must be set before the quality id is resolved, and prop must be loaded
            // before level stats are applied, because each step feeds the next.
            job = (JobKind)_job;     //职业
            lvl = _lvl;
            // The config row is chosen from job plus quality. prop is then passed by ref to
            // ApplyLevelStats with 1 and the loaded level, so prop holds level-adjusted stats
            // before any fight value is computed.
            int q_id = ServerSyncHandlers.ResolveQualityId(_job, _quality);

            prop = RoleConfigStore.Instance.GetRole(q_id);
            ServerSyncHandlers.ApplyLevelStats(ref prop, 1, lvl);

            nickName = _name;
            exp = _exp;
            coin = _coin;
            sta = _stamina;
            diamond = _diamond;
            merit = _merit;
            repute = _repute;
            world_id = _world_id;

            qualityLvl = _qlevel;
            star = Convert.ToInt32(_data["star"]);
            VipLevel = _vip;
            VipService.Instance.VipLevel = _vip;
            thisJob = (JobKind)_job;
            // Seeds the offset that RegenStamina adds to Time.time.
            lastStaUpdateTime = _sta_update_time;
            guide_step = _data["guide"].ToString();

            int _base = Convert.ToInt32(_data["hero_max_base"]);
            int _add = Convert.ToInt32(_data["hero_max_add"]);


            BabyPackManager.Ins.cur_baby_count = 10000;

            BabyPackManager.Ins.thisBuyTimes = 10000;

            //全部装备加到 角色属性上
            HeraldryEquipManager.Instance.LoadHeraldryCache();
            calcFightingValue(HeraldryEquipManager.Instance.list_equips);


            return true;
        }
        public bool LoadSkillData(IDictionary _data)
        {
            // Expects "skill" as a dictionary and "item" as a List<object>. The direct casts throw
            // InvalidCastException for other types. A missing "item" gives null, and
            // parse3CrackShotItem then throws on Count. The coin cap is recalculated after items
            // are in the backpack.
            IDictionary _skilddata = (IDictionary)_data["skill"];
            base.parseSkill(_skilddata);    

            List<object> _itemData = (List<object>)_data["item"];
            IDictionary _soulData = (IDictionary)_data["soul"];
            parse3CrackShotItem(_itemData);

            //更新银币上限
            updateCoinMax();

            return true;

        }

        /// <summary>
        /// 角色装备升级    
        /// </summary>
        /// <param name="_id"></param>
        public void RefreshEquip(int _id, int useCoin)
        {
            // Does nothing when the repository has no equipment for _id. Otherwise it levels the
            // equip, reloads the 3D model only for the clothes or weapon slots, and recomputes
            // fight value.
            equipData equip = EquipRepository.Ins.GetEquip(_id);
            if (equip != null)
            {
                base.lvlUpEquip(_id, useCoin);

                if (equip.pos == QualityConfig.EquipPos.ep_clothes || equip.pos == QualityConfig.EquipPos.ep_weapons)
                {
                    showRoleMgr.Instance.load3DModel(this, true);
                }

                RefreshFightValue();       //更新战斗力
            }
        }

        /// <summary>
        /// 读取关卡进度
        /// </summary>
        /// <param name="_data"></param>
        /// <returns></returns>
        public bool LoadLevelProgress(IDictionary _data)
        {
            // Builds two progress records from the "last" table: map_type 1 from area_id/map_pos
            // and map_type 2 from area_id2/map_pos2. Both are registered together with the star
            // list, then the epic list is registered separately.
            IDictionary _last = (IDictionary)_data["last"];

            js_game_level_progress _game_level_normal = new js_game_level_progress();
            _game_level_normal.area_id = Convert.ToInt32(_last["area_id"]);
            _game_level_normal.map_pos = Convert.ToInt32(_last["map_pos"]);
            _game_level_normal.map_type = 1;

            js_game_level_progress _game_level_hard = new js_game_level_progress();
            _game_level_hard.area_id = Convert.ToInt32(_last["area_id2"]);
            _game_level_hard.map_pos = Convert.ToInt32(_last["map_pos2"]);
            _game_level_hard.map_type = 2;

            List<object> _star_data = (List<object>)_data["star"];
            LevelManager.Ins.register(_game_level_normal, _game_level_hard, _star_data);

            List<object> _epic_data = (List<object>)_data["epic"];
            LevelManager.Ins.register(_epic_data);

            return true;
        }


        public bool LoadEpicList(IList<object> _item)
        {
            return false;
        }

        /// <summary>
        /// 更新宝宝信息
        /// </summary>
        /// <param name="_item"></param>
        /// <returns></returns>
        public bool LoadBabyList(IList<object> _item)
        {

            // Creates one baby per entry and dispatches BABY_PACK_UPDATE once after the loop, so
            // listeners refresh once per batch. An empty list still dispatches the event. Every
            // entry must be an IDictionary, or the cast throws.
            int count = _item.Count;
            for (int i = 0; i < count; i++)
            {
                IDictionary secBaby = (IDictionary)_item[i];

                AddBaby(secBaby);
            }

            GameEvents.Dispatch(GameEvents.BABY_PACK_UPDATE);
            return true;
        }


        public bool SkipLoad(object data)
        {

            return false;
        }

        /// <summary>
        /// 读取队长
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public void LoadCaptain(IDictionary data)
        {
            string p = Convert.ToString(data["captain"]);
        }


        /// <summary>
        /// 初始化酒馆
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool LoadSyncData(object data)
        {
            // data must be an IDictionary. Otherwise DD is null and the first index throws
            // NullReferenceException. The tavern souls are applied first, the whole object goes to
            // FeatureFlags, and then the send interval is stored and the sleeve slots are
            // rechecked.
            IDictionary DD = data as IDictionary;

            int sendInteval = Convert.ToInt32(DD["SendPackTime"]);
            object _tavern = DD["tavern"];
            ApplyHeroSouls(_tavern);

            FeatureFlags.Ins.addTabern(data);

            DataPreloader.Ins.SyncUpdateTime = sendInteval;

            //检测袖带宝宝
            RefreshSleeveBabyCount();

            return true;
        }


        /// <summary>
        /// 根据酒馆随机出来的魂创建宝宝
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public void ApplyHeroSouls(object data)
        {
            // The tavern value must be a List<object>, because a null list throws on Count. Each
            // soul_id that has config data is initialised. A missing id is only logged, and the
            // loop continues with the next entry.
            List<object> list_soul = data as List<object>;

            for (int i = 0, count = list_soul.Count; i < count; i++)
            {
                IDictionary datai = list_soul[i] as IDictionary;
                int soul_id = Convert.ToInt32(datai["soul_id"]);

                BabyData _soulData = BabySummonConfig.Ins.getSoulData(soul_id);
                if (_soulData != null)
                    _soulData.init();
                else
                {
                    Debug.LogError("客户端五次英雄配置:  " + soul_id + "");
                }
            }

        }

        /// <summary>
        /// 检测袖带宝宝
        /// </summary>
        public void RefreshSleeveBabyCount()
        {
            // Asks the slot config how many sleeve slots are open at the current lvl and pushes
            // that count to BabyPackManager. If the config is absent or of another type, it logs
            // and leaves the previous maximum unchanged.
            SlotConfig _cv = ConfigHub.Ins.Find(11) as SlotConfig;
            if (_cv != null)
            {
                int curBabyCount = _cv.GetOpenCount(lvl);
                BabyPackManager.Ins.SetMaxFightBaby(curBabyCount);
            }
            else
            {
                Debug.LogError("角色袖带宝宝数量配置错误");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="_lvl"></param>
        /// <returns></returns>
        public int GetSleeveBabyLimit(int _lvl)
        {
            // Returns the slot config's GetLevelForCount result for _lvl. The wrapper a(count)
            // uses it as the open level for the count-th slot. Without config it returns a fixed
            // fallback.
            SlotConfig _cv = ConfigHub.Ins.Find(11) as SlotConfig;
            if (_cv != null)
            {
                int curBabyCount = _cv.GetLevelForCount(_lvl);
                return curBabyCount;
            }

            return 10000;
        }

        /// <summary>
        /// 添加一个宝宝
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool LoadBabyPack(IDictionary _dic)
        {
            // Heraldry equipment from the server is loaded before the babies' equipment is
            // refreshed from it.
            HeraldryEquipManager.Instance.LoadFromServer(_dic);

            BabyPackManager.Ins.RefreshBabyEquips();
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="_info"></param>
        /// <returns></returns>
        bool AddBaby(IDictionary _data)
        {
            // Babies built from server data always enter the rest list. Only CreateBabyWithSkill
            // also places a baby into a fight slot.
            Baby _fw = ServerSyncHandlers.CreateBabyFromData(_data);
            BabyPackManager.Ins.AddRestBaby(_fw);
            return true;
        }

        /// <summary>
        /// 添加应用宝宝
        /// </summary>
        /// <param name="_info"></param>
        /// <returns></returns>
        bool CreateBabyWithSkill(IDictionary _DD)
        {
            // A tavern id of zero or less returns false before anything is created. "skill" is
            // read with as, so a value that is not a list reaches ApplySkillList as null.
            int tavern_id = Convert.ToInt32(_DD["id"]);
            if (tavern_id <= 0)
            {
                return false;
            }
            object skillS = _DD["skill"];
            IList<object> skills = skillS as IList<object>;

            Baby _fw = ServerSyncHandlers.CreateBabyFromData(_DD);
            ServerSyncHandlers.ApplySkillList(_fw, skills);

            //更新袖带宝宝对应的 那个宝宝
            List<Baby> _list = BabyPackManager.Ins.list_fightBabys;
            int size = 0;
            // Puts the new baby into the first empty fight slot. For slots [A, null, B], size
            // reaches 1 and slot 1 receives it. If no slot is null, the fight list is unchanged.
            // The break right after the assignment matters: List<T>'s indexer setter bumps the
            // list version, and continuing the foreach would throw.
            foreach (Baby fw in _list)
            {
                if (fw == null)
                {
                    _list[size] = _fw;
                    break;
                }
                size++;
            }
            BabyPackManager.Ins.AddRestBaby(_fw);

            return true;
        }

        /// <summary>
        /// 解析资源列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        bool parseResource(IDictionary data)
        {
            // For example, ids 5000 to 5004 are read as the keys "5000" to "5004" from "ore", 5085
            // also from "ore", and 5005 to 5009 from "scroll". Absent keys convert from null to 0
            // instead of throwing. SyncRuneResources runs once, after all writes.
            int max = ResRuneEnd;

            int min = ResRuneStart;


            int maxPackIndex = ResScrollEnd;
            IDictionary _rune = (IDictionary)data["ore"];

            //ID->符石
            for (int i = min; i < max; i++)
            {
                string str_runeID = i.ToString();
                int value = Convert.ToInt32(_rune[str_runeID]);
                _Resource.dic_rune[i] = value;
            }
            int _fightSoul = (Convert.ToInt32(_rune[ResRuneFightSoul.ToString()]));
            _Resource.dic_rune[ResRuneFightSoul] = _fightSoul;


            //scroll 有符石的都放到dic_rune中
            IDictionary _scorll = (IDictionary)data["scroll"];
            for (int i = max; i < maxPackIndex; i++)
            {
                string str_runeID = i.ToString();
                int value = Convert.ToInt32(_scorll[str_runeID]);
                _Resource.dic_rune[i] = value;
            }


            //同步符石资源
            BackpackManager.Instance.SyncRuneResources();

            return true;
        }

        /// <summary>
        /// 解析资源列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        bool parseResourceForFinger(IDictionary data)
        {
            return true;
        }


        /// <summary>
        /// Each server item becomes an init message whose itemID and uuid are both the item id,
        /// with quantity as the count. A null list throws on Count.
        /// </summary>
        bool parse3CrackShotItem(List<object> data)
        {
            for (int i = 0, count = data.Count; i < count; i++)
            {
                IDictionary item = (IDictionary)data[i];
                int id = Convert.ToInt32(item["id"]);
                int quantity = Convert.ToInt32(item["quantity"]);

                item_net_init_msg msg = new item_net_init_msg();
                msg.itemID = id;
                msg.uuid = id;
                msg.count = quantity;

                BackpackManager.Instance.InitItemFromNet(msg);
            }
            return true;
        }


        /// <summary>
        /// 解析战魂
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        bool parsefightSoulInitData(IDictionary data)
        {
            // Works in two passes. Assigning into dic_fight_soul while enumerating it can
            // invalidate the enumerator, so new values are first gathered in _old_fightSoul. Only
            // keys already in dic_fight_soul are updated. Extra keys in data are ignored, and
            // missing ones become 0.
            Dictionary<int, int> _old_fightSoul = new Dictionary<int, int>();
            foreach (KeyValuePair<int, int> _item in _Resource.dic_fight_soul)
            {
                int key = _item.Key;
                string _str_type = key.ToString();
                int value = Convert.ToInt32(data[_str_type]);

                _old_fightSoul.Add(key, value);
            }

            foreach (KeyValuePair<int, int> _item in _old_fightSoul)
            {
                int key = _item.Key;
                _Resource.dic_fight_soul[key] = _item.Value;
            }

            return true;
        }

        //----------------------------------------------------------------------------------------------操作接口 开始    *充值相关


        public int GetResourceValue(int _resType)
        {

            // Returns the field for each named currency. Other ids, including ResFightSoul, which
            // has no branch here, fall back to dic_rune and yield 0 when absent. This is why
            // EvolveBaby reads fightSoul directly.
            if (_resType == ResCoin)
            {
                return coin;
            }
            else if (_resType == ResStamina)
            {
                return sta;
            }
            else if (_resType == ResRepute)
            {
                return repute;
            }
            else if (_resType == ResMerit)
            {
                return merit;
            }
            else if (_resType == ResDiamond)
            {
                return diamond;
            }
            else if (_resType == ResUnionCoin)
            {
                return unionCoin;
            }
            else if (_resType == ResYzCoin)
            {
                return yzCoin;
            }
            return getRuneByResType(_resType);
        }

        int getRuneByResType(int _resType)
        {
            if (_Resource.dic_rune.ContainsKey(_resType))
            {
                return _Resource.dic_rune[_resType];
            }
            return 0;
        }



        /// <summary>
        /// GetRuneCount and GetRuneCountAt use the dictionary indexer directly, so an absent id
        /// throws KeyNotFoundException, unlike getRuneByResType.
        /// </summary>
        int GetRuneCount(int _res)
        {
            return _Resource.dic_rune[_res];
        }

        int GetRuneCountAt(int _res)
        {
            return _Resource.dic_rune[_res];
        }

        /// <summary>
        /// 使用资源
        /// </summary>
        /// <param name="_resType"></param>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int TrySpendResource(int _resType, int _value)
        {
            // Returns 0 on success and -1 when the balance is short. The check runs before the
            // subtraction, so no balance goes below zero on this path. RefreshUI runs only on
            // success. Ids below ResRuneStart that match no constant return 0 without spending
            // anything, so callers cannot tell them from a real spend.
            if (_resType == ResCoin)
            {
                if (coin >= _value)
                {
                    coin -= _value;
                    RefreshUI();
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else if (_resType == ResRepute)
            {
                if (repute >= _value)
                {
                    repute -= _value;
                    RefreshUI();
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else if (_resType == ResMerit)
            {
                if (merit >= _value)
                {
                    merit -= _value;
                    RefreshUI();
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else if (_resType == ResDiamond)
            {
                if (diamond >= _value)
                {
                    diamond -= _value;
                    RefreshUI();
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else if (_resType == ResStamina)
            {
                if (sta >= _value)
                {
                    sta -= _value;
                    RefreshUI();
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else if (_resType == ResFightSoul)
            {
                if (fightSoul >= _value)
                {
                    fightSoul -= _value;
                    RefreshUI();
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else if (_resType == ResUnionCoin)
            {
                if (unionCoin >= _value)
                {
                    unionCoin -= _value;
                    RefreshUI();
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else if (_resType == ResYzCoin)
            {
                if (yzCoin >= _value)
                {
                    yzCoin -= _value;
                    RefreshUI();
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else if (_resType >= ResRuneStart)
            {
                // Rune spending reads through the indexer, so an id at or above ResRuneStart that
                // is not in dic_rune throws KeyNotFoundException before the amount check.
                int value = _Resource.dic_rune[_resType];
                if (value >= _value)
                {
                    value -= _value;
                    _Resource.dic_rune[_resType] = value;
                    BackpackManager.Instance.SyncRuneResources();
                    RefreshUI();
                    return 0;
                }
                else
                {
                    Debug.LogError("使用资源数量不够错误");
                    return -1;
                }

            }

            return 0;
        }
        /// <summary>
        /// 增加资源
        /// </summary>
        /// <param name="_resType"></param>
        /// <param name="_value"></param>
        public void AddResource(int _resType, int _value)
        {
            // Unknown ids below ResRuneStart are logged. Rune ids absent from dic_rune are skipped
            // without a log. RefreshUI runs after every branch, including the stamina and error
            // branches. The additions are plain int arithmetic and wrap on overflow unless checked
            // arithmetic is enabled.
            if (_resType == ResCoin)
            {
                coin += _value;
            }
            else if (_resType == ResRepute)
            {
                repute += _value;
            }
            else if (_resType == ResMerit)
            {
                merit += _value;
            }
            else if (_resType == ResDiamond)
            {
                diamond += _value;
            }
            else if (_resType == ResStamina)
            {
                //体力不在此增加
            }
            //增加战魂
            else if (_resType == ResFightSoul)
            {
                fightSoul += _value;
            }
            else if (_resType == ResUnionCoin)
            {
                unionCoin += _value;
            }
            else if (_resType == ResYzCoin)
            {
                yzCoin += _value;
            }
            else if (_resType >= ResRuneStart)
            {
                if (_Resource.dic_rune.ContainsKey(_resType))
                {
                    _Resource.dic_rune[_resType] = _Resource.dic_rune[_resType] + _value;
                    BackpackManager.Instance.SyncRuneResources();
                }
            }
            else
            {
                Debug.LogError("增加资源错误 ID:  " + _resType + "");
            }
            RefreshUI();
        }


        //----------------------------------------------------------------------------------------------操作接口   结束


        /// <summary>
        /// 角色技能升级
        /// </summary>
        /// <param name="_idx"></param>
        /// <returns></returns>
        public int LevelUpSkill(int _idx)
        {
            // Returns -1 for an empty slot, -2 when the skill level has reached the role level,
            // and 0 after the upgrade. An _idx outside list_skill throws
            // ArgumentOutOfRangeException. The new level is read from _skill.lvl after _lvlUp()
            // has produced the cost list.
            SkillData _skill = list_skill[_idx];
            if (_skill != null)
            {
                if (_skill.lvl >= lvl)
                {
                    return -2;
                }

                List<item_up_need> _list = _skill._lvlUp();
                foreach (item_up_need _item in _list)
                {
                    TrySpendResource(_item.itemID, _item.itemCount);
                }

                int skill_lvl = _skill.lvl + 1; //等级加1

                _skill.setLvl(_skill.quality, skill_lvl);
                HeroUpgradeManager.Instance.SetProxySkillLevel(skill_lvl);
                RefreshUI();
                RefreshFightValue();       //更新战斗力
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// * 使用物品升级技能  技能升一级
        /// </summary>
        /// <param name="_idx"></param>
        public int LevelUpSkillByCoin(int _idx, int useLvl)
        {
            // Returns -1 for an empty slot, -2 at the role level cap, -3 when useLvl is not above
            // the current level, -4 for an empty cost list and -5 when coin is short. Only the
            // first cost entry is checked and spent. For example, skill level 3, role level 10 and
            // useLvl 5 pass the gates. A first cost of 200 with coin 150 then returns -5. The
            // target level comes from PlanSkillUpgrade, not from useLvl.
            List<item_up_need> list_need = null;

            SkillData _skill = list_skill[_idx];
            if (_skill != null)
            {
                if (_skill.lvl >= lvl)//等级不能大于等角色等级
                {
                    return -2;
                }

                if (useLvl <= _skill.lvl)
                {
                    return -3;
                }

                int nextLvl = BabyPackManager.Ins.PlanSkillUpgrade(PlayerManager.Ins.theMe, _skill, out list_need);
                int _needCoin = 0;
                if (list_need.Count > 0)
                {
                    _needCoin = list_need[0].itemCount;
                }
                else
                {
                    return -4;
                }

                if (_needCoin > coin)
                {
                    return -5;
                }

                TrySpendResource(list_need[0].itemID, list_need[0].itemCount);



                _skill.setLvl(_skill.quality, nextLvl);
                HeroUpgradeManager.Instance.SetProxySkillLevel(nextLvl);
                RefreshUI();
                RefreshFightValue();       //更新战斗力
                return 0;
            }

            return -1;
        }

        /// <summary>
        /// 升级魂技能
        /// </summary>
        /// <param name="_idx"></param>
        public void AdvanceSkillStage(int _idx)
        {
            SkillData _skill = list_skill[_idx];

            if (_skill != null)
            {
                Loading.Ins.StartLoading();
                // The server index is 1-based, so local slot 0 is sent as 1. UI and fight value
                // are refreshed right away, before the server replies, so they reflect the current
                // local state.
                RequestApi.QualityUpSkill(_idx + 1);  //客户端传的索引值从1开始
                RefreshUI();
                RefreshFightValue();       //更新战斗力
            }
        }

        /// <summary>
        /// * 宝宝技能升级
        /// </summary>
        /// <param name="_idx"></param>
        public int LevelUpSkillFor(Baby _baby, int _idx)
        {

            // Same flow as LevelUpSkill, but capped by the baby's own level. The costs are still
            // spent from the main role's resources.
            SkillData _skill = _baby.list_skill[_idx];
            int skillID = 0;

            if (_skill != null)
            {
                if (_skill.lvl >= _baby.lvl)
                {
                    return -2;
                }


                skillID = _skill.ID;

                List<item_up_need> _list = _skill._lvlUp();
                foreach (item_up_need _item in _list)
                {
                    TrySpendResource(_item.itemID, _item.itemCount);
                }

                int skill_lvl = _skill.lvl + 1; //等级加1

                _skill.setLvl(_skill.quality, skill_lvl);
                HeroUpgradeManager.Instance.SetProxySkillLevel(skill_lvl);

                RefreshUI();
                RefreshFightValue();       //更新战斗力
                return 0;
            }

            return -1;
        }

        /// <summary>
        /// * 宝宝使用物品升级技能
        /// </summary>
        /// <param name="_baby"></param>
        /// <param name="_idx"></param>
        public int LevelUpSkillTo(Baby _baby, int _idx, int useLvl)
        {
            List<item_up_need> list_need = null;

            // Mirrors LevelUpSkillByCoin with the same return codes. The level cap compares
            // against the main role's lvl, not the baby's. The cost plan comes from
            // PlanSkillUpgrade for this baby.
            SkillData _skill = _baby.list_skill[_idx];

            if (_skill != null)
            {
                if (_skill.lvl >= lvl)
                {
                    return -2;
                }
                if (useLvl <= _skill.lvl)
                {
                    return -3;
                }

                int nextLvl = BabyPackManager.Ins.PlanSkillUpgrade(_baby, _skill, out list_need);
                int _needCoin = 0;
                if (list_need.Count > 0)
                {
                    _needCoin = list_need[0].itemCount;
                }
                else
                {
                    return -4;
                }

                if (_needCoin > coin)
                {
                    return -5;
                }

                TrySpendResource(list_need[0].itemID, list_need[0].itemCount);

                _skill.setLvl(_skill.quality, nextLvl);
                HeroUpgradeManager.Instance.SetProxySkillLevel(nextLvl);
                RefreshUI();
                RefreshFightValue();       //更新战斗力
                return 0;
            }

            return -1;
        }


        /// <summary>
        /// * 宝宝技能升级  使用战魂
        /// </summary>
        /// <param name="_baby"></param>
        /// <param name="_idx"></param>
        public void ReplaceSkill(Baby _baby, int _idx)
        {
            // The skill is not changed locally. Only a server request carries the string from
            // _baby.e() and the skill id. The loading indicator waits for the reply, while UI and
            // fight value refresh immediately.
            SkillData _skill = _baby.list_skill[_idx];
            int skillID = 0;

            if (_skill != null)
            {
                Loading.Ins.StartLoading();
                skillID = _skill.ID;
                RequestApi.UpgradeAssistantSkill(_baby.e().ToString(), skillID);
                RefreshUI();
                RefreshFightValue();       //更新战斗力
            }

        }

        public void ClearSkillSlot(int _baby)
        {

        }

        public void ResetSkillSlot(int _baby)
        {

        }


        /// <summary>
        /// * 装备升级/进阶
        /// </summary>
        /// <param name="_type"></param>
        public void UpgradeEquip(int _type, int _playerID)
        {
            // No-op when the slot has no equipment. Mode 1 spends GetUpgradeCosts and raises the
            // equip level by one locally. Any other mode spends GetUpgradeResources and calls
            // RefreshEquip with quality_up_to_id, passing the current level as the second
            // argument. Both modes then send the request, update the coin cap, recompute fight
            // value and dispatch ME_EQUIP_UPDATE.
            EquipUpgradeInfo _equip = getEquipByType((QualityConfig.EquipPos)_type);
            if (_equip != null)
            {
                if (_playerID == 1)
                {
                    List<item_up_need> list_need = _equip.GetUpgradeCosts();
                    foreach (item_up_need _item in list_need)
                    {
                        TrySpendResource(_item.itemID, _item.itemCount);
                    }

                    int tmp = _equip.lvl + 1;
                    _equip.SetLevel(tmp);
                }
                else
                {
                    //训练/进阶
                    List<item_up_need> list_need = _equip.GetUpgradeResources();
                    foreach (item_up_need _item in list_need)
                    {
                        TrySpendResource(_item.itemID, _item.itemCount);
                    }
                    RefreshEquip(_equip.data.quality_up_to_id, _equip.lvl);   //增加属性
                }

                //发送升级请求
                RequestApi.UpgradeEquip(_type, _playerID);

                updateCoinMax();
                RefreshFightValue();       //更新战斗力

                //装备强化  或者 装备进阶 
                GameEvents.Dispatch(GameEvents.ME_EQUIP_UPDATE);
            }
        }

        /// <summary>
        /// 获得宝物
        /// </summary>
        public List<ItemSlot<ItemEntry>> GetItemList()
        {


            return BackpackManager.Instance.list_items;
        }

        /// <summary>
        /// 对宝宝使用道具
        /// </summary>
        /// <param name="_babyID"></param>
        /// <param name="_itemID"></param>
        /// <param name="_count"></param>
        public bool UseItemOnBaby(int _babyID, int _itemID, int _count)
        {
            // Fails with false when the baby is missing, the backpack count is below _count, or
            // useItem returns nonzero. A missing item leaves _value at -1 and fails at that check.
            // On success the item is consumed by _count, but AddFood always receives 1.
            ItemSlot<ItemEntry> _item_msg = BackpackManager.Instance.FindItemByUuid(_itemID);
            int _uuid = 0;
            Baby _hero = BabyPackManager.Ins.FindBabyWithIndex(_babyID, ref _uuid);
            if (_hero == null)
            {
                Debug.LogError("使用道具未找到目标宝宝ID: " + _babyID + "");
                return false;
            }
            int _value = -1;
            if (_item_msg != null)
            {
                if (_item_msg.count < _count)
                {
                    Debug.LogError("使用道具数量超过道具背包");
                    return false;
                }
                _value = ItemUseDispatcher.Instance.useItem(_babyID, _item_msg.item_data, _count);

            }
            if (_value != 0)
            {
                Debug.LogError("使用道具出错，道具ID： " + _itemID + "");
                return false;
            }

            BackpackManager.Instance.ConsumeItem(_itemID, _count);
            HeroUpgradeManager.Instance.AddFood(_item_msg.item_data, 1);

            RefreshUI();
            return true;
        }

        public bool TryUseItem(int _itemID, int _count)
        {
            // Dispatches use with target 0 and reports success only for a 0 result. Unlike
            // UseItemOnBaby, it consumes no item from the backpack itself.
            ItemSlot<ItemEntry> _item_msg = BackpackManager.Instance.FindItemByUuid(_itemID);

            int _value = -1;
            if (_item_msg != null)
            {
                _value = ItemUseDispatcher.Instance.useItem(0, _item_msg.item_data, _count);
            }
            if (_value != 0)
            {
                Debug.LogError("使用道具出错，道具ID： " + _itemID + "");
                return false;
            }
            return true;
        }

        public void sellItem(int _itemID, int _count)
        {
            BackpackManager.Instance.RequestUse(_itemID, _count);

        }




        /// <summary>
        /// 更新角色战斗力
        /// </summary>
        public void RefreshFightValue()
        {
            // 加宝宝的战斗力
            float _baby = SumFightValues();

            //战斗力
            fightValue = getFightValue();
            // Own fight value plus the float sum of fight babies, truncated once when added. For
            // example, 1200 + (350.7 + 420.5) gives 1200 + 771 = 1971.
            fightValue += (int)_baby;
            if (accInfoMgr.Ins != null)
                accInfoMgr.Ins.infoToUI();
        }

        /// <summary>
        /// 出战宝宝的战斗力之和
        /// </summary>
        /// <returns></returns>
        public float SumFightValues()
        {
            float allArtifact = 0;

            // Iterates a copy from CopyFightBabies and calls getFightValue on each element.
            List<Baby> fShow = BabyPackManager.Ins.CopyFightBabies();
            for (int i = 0; i < fShow.Count; i++)
            {
                allArtifact += fShow[i].getFightValue();
            }
            return allArtifact;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="_type"></param>
        /// <returns></returns>
        public int GetRewardCount(int _type)
        {
            return 0;
        }

        /// <summary>
        /// 宝宝进阶
        /// </summary>
        /// <param name="_id"></param>
        /// <returns></returns>
        public bool EvolveBaby(string _id)
        {
            // Every cost is checked before anything changes, so an early false leaves resources
            // and babies untouched. Fight-soul costs compare against the fightSoul field, and the
            // others go through GetResourceValue. When the baby is missing, GetQualityUpNeed
            // returns null, the checks are skipped, and the FindBaby test below then returns
            // false.
            List<item_up_need> list_need = GetQualityUpNeed(_id);

            if (list_need != null)
                foreach (item_up_need _need in list_need)
                    if ((_need.itemID == ResFightSoul ? fightSoul : GetResourceValue(_need.itemID)) < _need.itemCount)
                        return false;

            Baby _baby = BabyPackManager.Ins.FindBaby(_id);

            if (_baby == null)
            {
                Debug.Log("生阶宝宝出错");
                return false;
            }

            int _idx = 0;
            // Costs are spent only after a next-tier baby exists. A baby at its top tier returns
            // false with nothing spent. The new baby then replaces the old one in the rest list
            // under the same id before the server request is sent.
            Baby _to_fw = ServerSyncHandlers.ApplyQualityLevel(_baby, ref _idx);
            if (_to_fw == null)
                return false;
            if (list_need != null)
                useItemList(list_need);
            BabyPackManager.Ins.ReplaceRestBaby(_id, _to_fw);

            RequestApi.QualityUpHero(_id);

            UpdateBabyUI();
            RefreshUI();
            RefreshFightValue();       //更新战斗力

            return true;
        }


        /// <summary>
        /// Spends each entry in order through TrySpendResource.
        /// </summary>
        public void useItemList(List<item_up_need> _list)
        {

            int len = _list.Count;
            for (int i = 0; i < len; i++)
            {
                item_up_need item = _list[i];

                int itemID = item.itemID;
                int itemCount = item.itemCount;

                TrySpendResource(itemID, itemCount);
            }
        }

        public List<item_up_need> GetQualityUpNeed(string id)
        {
            Baby _baby = BabyPackManager.Ins.FindBaby(id);

            if (_baby == null)
            {
                Debug.LogError("get_baby_quality_up_need 未找到该宝宝");
                return null;
            }

            // Costs are looked up by the baby's hero_type and current quality, so the result
            // describes the step to the next quality.
            List<item_up_need> need_items = StarUpgradeTable.Instance.GetUpgradeItems(_baby.prop.hero_type, (QualityConfig.QualityLevel)_baby.prop.quality);
            return need_items;
        }

        /// <summary>
        /// 获取对应的下阶宝宝的属性变化
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<PropertyChange> GetTierPropDiffs(string id)
        {
            // add_value holds the next tier's full value, not the difference. fStamina 100 to 130
            // yields cur_value 100 and add_value 130. Unchanged stats are left out, identical
            // tiers give an empty list, and a missing baby or missing next tier gives null.
            List<PropertyChange> list_prop_change = new List<PropertyChange>();

            Baby _cur_baby = BabyPackManager.Ins.FindBaby(id);
            if (_cur_baby == null)
            {
                Debug.LogError("查询下一届宝宝错误");
                return null;
            }

            int _idx = 0;
            Baby _next_baby = ServerSyncHandlers.ApplyQualityLevel(_cur_baby, ref _idx);
            if (_next_baby == null)
            {
                Debug.LogError("该宝宝没下一阶宝宝");
                return null;
            }
            // The candidate's fight value is computed with a null equipment list before its props
            // are compared.
            _next_baby.calcFightingValue(null);
            if (_cur_baby.prop.fStamina != _next_baby.prop.fStamina)
            {
                PropertyChange _prop_change = new PropertyChange();
                _prop_change.cur_value = _cur_baby.prop.fStamina;
                _prop_change.add_value = _next_baby.prop.fStamina;
                _prop_change.prop_type = RoleProperty.eps_Stamina;
                list_prop_change.Add(_prop_change);
            }
            if (_cur_baby.prop.fAgile != _next_baby.prop.fAgile)
            {
                PropertyChange _prop_change = new PropertyChange();
                _prop_change.cur_value = _cur_baby.prop.fAgile;
                _prop_change.add_value = _next_baby.prop.fAgile;
                _prop_change.prop_type = RoleProperty.epe_agile;
                list_prop_change.Add(_prop_change);
            }
            if (_cur_baby.prop.fStrength != _next_baby.prop.fStrength)
            {
                PropertyChange _prop_change = new PropertyChange();
                _prop_change.cur_value = _cur_baby.prop.fStrength;
                _prop_change.add_value = _next_baby.prop.fStrength;
                _prop_change.prop_type = RoleProperty.epe_strength;
                list_prop_change.Add(_prop_change);
            }
            if (_cur_baby.prop.fWit != _next_baby.prop.fWit)
            {
                PropertyChange _prop_change = new PropertyChange();
                _prop_change.cur_value = _cur_baby.prop.fWit;
                _prop_change.add_value = _next_baby.prop.fWit;
                _prop_change.prop_type = RoleProperty.epe_wit;
                list_prop_change.Add(_prop_change);
            }
            if (_cur_baby.prop.normalAttack != _next_baby.prop.normalAttack)
            {
                PropertyChange _prop_change = new PropertyChange();
                _prop_change.cur_value = _cur_baby.prop.normalAttack;
                _prop_change.add_value = _next_baby.prop.normalAttack;
                _prop_change.prop_type = RoleProperty.rpAttack;
                list_prop_change.Add(_prop_change);
            }
            if (_cur_baby.prop.phyDefense != _next_baby.prop.phyDefense)
            {
                PropertyChange _prop_change = new PropertyChange();
                _prop_change.cur_value = _cur_baby.prop.phyDefense;
                _prop_change.add_value = _next_baby.prop.phyDefense;
                _prop_change.prop_type = RoleProperty.rpDefense;
                list_prop_change.Add(_prop_change);
            }
            if (_cur_baby.prop.magicDefense != _next_baby.prop.magicDefense)
            {
                PropertyChange _prop_change = new PropertyChange();
                _prop_change.cur_value = _cur_baby.prop.magicDefense;
                _prop_change.add_value = _next_baby.prop.magicDefense;
                _prop_change.prop_type = RoleProperty.rpMagicDefense;
                list_prop_change.Add(_prop_change);
            }
            if (_cur_baby.prop.life != _next_baby.prop.life)
            {
                PropertyChange _prop_change = new PropertyChange();
                _prop_change.cur_value = _cur_baby.prop.life;
                _prop_change.add_value = _next_baby.prop.life;
                _prop_change.prop_type = RoleProperty.rpHealth;
                list_prop_change.Add(_prop_change);
            }

            return list_prop_change;
        }

        /// <summary>
        /// 玩家升级事件
        /// </summary>
        public void lvlUp()
        {
            //新的装备系统，检测装备升变				 
            calcFightingValue(HeraldryEquipManager.Instance.list_equips);

            OnLevelUp(lvl);


            if (PlayerManager.Ins.mainState.GetCurrentState().stateName == "mainScene")
            {
                UIIndexPanelLogic.Ins.CB_PlayerLvlUp();
            }
        }

        /// <summary>
        /// 触发所有资源事件
        /// </summary>
        public void RefreshUI()
        {
            // Three independent refreshes: the account info panel if it exists, the shop count
            // only in mainScene with the SomeShopS menu open, and the CB_SkillJnd message.
            // DontRequireReceiver keeps a missing target method from raising an error.
            if (accInfoMgr.Ins != null)
                accInfoMgr.Ins.infoToUI();       //银币  体力 钻石刷新
            //商店标签显示的数量刷新
            if (PlayerManager.Ins.mainState.GetCurrentState().stateName == "mainScene" && UIIndexPanelLogic.Ins != null && UIIndexPanelLogic.Ins.CheckNowOpenFunIs(MenuButton.SomeShopS))
            {
                UIIndexPanelLogic.Ins.UpdataShopHasNum();
            }

            if (CB_SkillJnd != null && CB_SkillJndFun != string.Empty)
            {
                CB_SkillJnd.SendMessage(CB_SkillJndFun, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// 获得地图收益 获得的道具列表  *自动跳转
        /// </summary>
        /// <returns></returns>
        public js_map_gain BuildMapGain()
        {

            // Snapshots exp and starting level before a map battle: the role first, flagged isMe,
            // then each non-null fight slot in order. Empty slots produce no entry.
            js_map_gain _js = new js_map_gain();
            _js.battleHeroList = new List<js_map_over_role_detail>();
            {
                //角色自身添加
                js_map_over_role_detail _js_role = new js_map_over_role_detail();
                _js_role.isMe = true;
                _js_role.roleData = this;
                _js_role.exp = this.exp;
                _js_role.lvFrom = lvl;
                _js.battleHeroList.Add(_js_role);
            }

            //助战宝宝添加
            List<Baby> _list_baby_show = BabyPackManager.Ins.list_fightBabys;
            for (int i = 0; i < _list_baby_show.Count; i++)
            {
                if (_list_baby_show[i] != null)
                {
                    js_map_over_role_detail _js_role = new js_map_over_role_detail();

                    _js_role.roleData = _list_baby_show[i];
                    _js_role.exp = _list_baby_show[i].exp;
                    _js_role.lvFrom = _list_baby_show[i].lvl;

                    _js.battleHeroList.Add(_js_role);
                }
            }


            return _js;
        }

        public void ApplyMapGain(ref js_map_gain _js)
        {
            // Writes back results only for babies: each gets its new exp, and lvlUp(lvTo) runs
            // only when the level changed. The isMe entry is skipped here.
            List<ItemSlot<ItemEntry>> list_item = _js.itemList;
            List<ItemSlot<RuneConfig>> list_resource = _js.itemResourceList;
            List<js_map_over_role_detail> battleHeroList = _js.battleHeroList;

            for (int i = 0; i < battleHeroList.Count; i++)
            {
                js_map_over_role_detail _detail = battleHeroList[i];
                if (_detail.isMe)
                {
                    //附加到角色身上的
                    continue;
                }

                _detail.roleData.exp = _detail.exp;
                if (_detail.roleData.lvl != _detail.lvTo)
                {
                    _detail.roleData.lvlUp(_detail.lvTo);
                }

            }

        }

        /// <summary>
        /// 获取战魂数量
        /// </summary>
        /// <returns></returns>
        public int GetFightSoul()
        {
            return fightSoul;
        }

        public int GetResourceSafe(int _resType)
        {
            // -1 is treated as "no resource" and yields 0. Other ids read the per-type fight-soul
            // store through GetResource, not the currency fields behind GetResourceValue.
            if (_resType == -1)
            {
                return 0;
            }
            return GetResource(_resType);
        }
        public void RefreshRoleQuality()
        {
            // Both the current rule and its upgrade target must exist. Otherwise it logs and
            // returns with prop and qualityLvl unchanged. On success prop is replaced by the
            // config row for real_id at the target quality, qualityLvl takes the target level, and
            // fight value and all role panels refresh.
            int job_id = prop.real_id;
            int talent = prop.quality;
            int talent_lvl = qualityLvl;
            UpgradeRule cst = UpgradeRuleManager.Instance.GetRuleForItem(this);
            if (cst == null)
            {
                Debug.LogError("角色配置等级配置错误： " + prop.quality + "_" + qualityLvl);
                return;
            }
            UpgradeRule cst_sub = cst.GetUpgradeTarget();
            if (cst_sub == null)
            {
                Debug.LogError("角色配置等级配置错误： " + prop.quality + "_" + qualityLvl);
                return;
            }
            int talent_Sub = cst_sub.cur_quality;
            int talent_lvl_sub = cst_sub.qua_lvl;
            int _c = ServerSyncHandlers.ResolveQualityId(job_id, talent_Sub);
            BabyProp _prop = RoleConfigStore.Instance.GetRole(_c);
            prop = _prop;
            qualityLvl = talent_lvl_sub;
            calcFightingValue(HeraldryEquipManager.Instance.list_equips);
            RefreshUI();
            PlayerInfoManager.Instance.UpdateAll();
            UpdateMeUI();
        }

        /// <summary>
        /// 获取对应角色资源
        /// </summary>
        /// <param name="re"></param>
        /// <returns></returns>
        public int GetResource(int re)
        {
            return _Resource.GetSoulValue(re);
        }

        /// <summary>
        /// Passes _value to AddSoulValue and always returns 0. SpendResourceOrSoul passes negative
        /// values through it to subtract.
        /// </summary>
        public int SetResource(int _resType, int _value)
        {
            _Resource.AddSoulValue(_resType, _value);
            return 0;
        }

        /// <summary>
        /// 设置战魂数量
        /// </summary>
        /// <param name="_resType"></param>
        /// <param name="_value"></param>
        /// <returns></returns>
        public void StoreResource(int _resType, int _value)
        {
            _Resource.SetSoulValue(_resType, _value);
        }
        /// <summary>
        /// 重置战魂
        /// </summary>
        public void ClearResources()
        {
            _Resource.ResetFightSouls();
        }

        /// <summary>
        /// 消费战魂
        /// </summary>
        /// <param name="_resType"></param>
        /// <param name="_value"></param>
        /// <returns></returns>
        public void SpendResourceOrSoul(int _resType, int _value)
        {
            // Takes from the per-type store first and then from the general fightSoul. For
            // example, with 30 in the store, a cost of 50 and fightSoul 40: the total is 70, the
            // store drops by 30, and 20 comes from fightSoul. With fightSoul 10 the total is 40,
            // so it logs and spends nothing.
            int _valueInPack = GetResource(_resType);

            if (_value <= _valueInPack)//独立包包里就足够了
            {
                SetResource(_resType, -_value);

            }
            else
            {
                int _total = _valueInPack + fightSoul;
                if (_total < _value)//不够
                {
                    Debug.LogError("战魂不够 操作错误");
                    return;
                }
                //要用到战魂
                int diff = _value - _valueInPack;
                SetResource(_resType, -_valueInPack);
                TrySpendResource(ResFightSoul, diff);
            }
        }



        /// <summary>
        /// 查询是否有一碎片能合成
        /// </summary>
        /// <returns></returns>
        public bool HasAnyFightSoul()
        {
            // True when either the general fightSoul or any per-type count in dic_fight_soul is
            // positive.
            if (fightSoul > 0)
            {
                return true;
            }
            Dictionary<int, int> dic = _Resource.dic_fight_soul;
            foreach (KeyValuePair<int, int> data in dic)
            {
                if (data.Value > 0)
                {
                    return true;
                }
            }
            return false;
        }



        public void SetGuideStep(string _step)
        {
            // The local value changes before the request is sent, so the client uses the new step
            // without waiting for a reply.
            guide_step = _step;
            RequestApi.SetGuideStep(guide_step);
        }



        public void SaveGuideStep(int _type, IDictionary dic, ServerRequest _request)
        {
            Debug.Log("服务器保存新手引导步骤： " + _request.P);
        }

        public static void SaveGuideStepOnMain(int _type, IDictionary dic, ServerRequest _request)
        {
            // Static form for request callbacks. It forwards to the current player,
            // PlayerManager.Ins.theMe.
            PlayerManager.Ins.theMe.SaveGuideStep(_type, dic, _request);
        }

        public string NickName { get { return nickName; } set { nickName = value; } }

        public int GetCombatValue()
        {
            return fightValue;
        }

        // 刷新战斗力
        public void d()
        {
            RefreshFightValue();
        }

        // 品质提升成功
        public void G()
        {
            RefreshRoleQuality();
        }

        public void A(List<EquipData> equips)
        {
            calcFightingValue(equips);
        }

        // 加一个技能 (品质 1)
        public void A(int skillId, int skillLvl)
        {
            // The new skill is appended at the end of list_skill, so its index is the previous
            // Count, which is the index the skill level-up methods take.
            list_skill.Add(ServerSyncHandlers.CreateSkillById(skillId, 1, skillLvl));
        }

        /// <summary>
        /// B, GetItem and GetItemInventoryCountByID all return GetResourceValue for the id, so item
        /// ids below ResRuneStart read currency fields.
        /// </summary>
        public int B(int resType)
        {
            return GetResourceValue(resType);
        }

        public int GetItem(int itemId)
        {
            return GetResourceValue(itemId);
        }

        public int GetItemInventoryCountByID(int itemId)
        {
            return GetResourceValue(itemId);
        }

        // 第 n 个袖带宝宝位的开启等级
        public int a(int count)
        {
            return GetSleeveBabyLimit(count);
        }

        public void c(int uuid, int count)
        {
            TryUseItem(uuid, count);
        }

        public EquipUpgradeInfo get_eq(QualityConfig.EquipPos pos)
        {
            return getEquipByType(pos);
        }

        public void UpEq(int type, int mode)
        {
            UpgradeEquip(type, mode);
        }

        /// <summary>
        /// Can rise several levels in one call. For example, lvl 5 with exp 80 plus 150 gives 230.
        /// A need of 100 leaves 130 at lvl 6, and a need of 200 stops the loop. lvlUp then runs
        /// once, however many levels were gained. A need of zero or less ends the loop, so it
        /// cannot spin forever.
        /// </summary>
        public void addExp(int value)
        {
            exp += value;
            bool up = false;
            int need = RoleConfigStore.Instance.GetLevelExp(lvl);
            while (need > 0 && exp >= need)
            {
                exp -= need;
                lvl++;
                up = true;
                need = RoleConfigStore.Instance.GetLevelExp(lvl);
            }
            if (up)
                lvlUp();
        }
    }
}
