/*
 * Holds the slot state for heraldry equips and syncs it with the server and the units that wear
 * it. list_equips is a fixed list of max_equips entries, addressed by 1-based position, and it
 * mirrors the equips of curHeraldryBase. ApplyEquipEffects pushes that slot list onto the player
 * and every non-null deployed baby. LoadHeraldryCache must run before server data arrives, because
 * ApplyHeraldryTable finds heraldries by id in dic_heraldrys. Requests are sent with static
 * Handle* callbacks, which route each reply to the matching instance method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using App.Inventory;
using App.Babies;
using App.GameFlags;
using AiOrders;
using Battle;
using BattleModel;
using Events;
using UnityEngine;

namespace Equipment
{
    public class HeraldryEquipManager : GameModule
    {

        //单例类构造
        private static HeraldryEquipManager _instance = null;
        //单例构造
        public static HeraldryEquipManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new HeraldryEquipManager();
                    _instance.InitSlots();
                }
                return _instance;

            }
        }
        public int curUseHeraldryID = 0;//当前使用纹章
        /// <summary>
        /// Heraldry whose pieces are mirrored into list_equips; set by ApplyHeraldryTable, load and
        /// off.
        /// </summary>
        public Heraldry curHeraldryBase = null;//选中的纹章基础属性
        /// <summary>
        /// When a resolve or compose reply succeeds, CB_Obj receives SendMessage with the method
        /// name held in CallbackFunction.
        /// </summary>
        public GameObject CB_Obj = null;//回调物体
        public string CallbackFunction;//调用函数
        public List<EquipData> list_equips = new List<EquipData>();
        public Dictionary<int, Heraldry> dic_heraldrys = new Dictionary<int, Heraldry>();
        /// <summary>
        /// Number of slots in list_equips; positions run from 1 to this value.
        /// </summary>
        public int max_equips = 6;
        /// <summary>
        /// Piece count at which Heraldry.IsFull reports true.
        /// </summary>
        public int max_wenzhang_count = 4;
        public ResolveState curResolve = new ResolveState();

        public override void Reset()
        {
            clear();
        }
        /// <summary>
        /// Nulls every slot without returning the equips to the backpack and without changing the
        /// list size.
        /// </summary>
        void clear()
        {
            for (int i = 0; i < max_equips; i++)
            {
                list_equips[i] = null;
            }
        }

        /// <summary>
        /// Copies the current heraldry's pieces into slots 0..n-1 in list order, then always
        /// recomputes unit effects, even when no heraldry is selected and every slot stays null.
        /// </summary>
        public void ReloadSlotsFromHeraldry()
        {
            clear();
            if (curHeraldryBase != null)
            {
                int len = curHeraldryBase.list_equip.Count;
                for (int i = 0; i < len; i++)
                {
                    list_equips[i] = curHeraldryBase.list_equip[i];
                }
            }
            ApplyEquipEffects();
        }
        //初始化神器配置信息
        public void LoadHeraldryCache()
        {
            // One Heraldry is built per HeraldrySet and keyed by the set's id field. A repeated id
            // makes Dictionary.Add throw. RefreshSkill reads the player's level, so the player
            // must already exist.
            dic_heraldrys.Clear();
            Dictionary<int, HeraldrySet> data_dic = EquipRepository.Ins.dic_heraldrys;
            foreach (KeyValuePair<int, HeraldrySet> kv in data_dic)
            {
                HeraldrySet infoRef = kv.Value;
                Heraldry da = new Heraldry();
                da.refData = infoRef;
                da.RefreshSkill();
                dic_heraldrys.Add(infoRef.id, da);

            }
        }
        /// <summary>
        /// Returns the index in list_parts whose id equals the piece's real_id, or -1 when refData
        /// is null or no part matches; idx is not read.
        /// </summary>
        public int FindPartSlot(Heraldry da, EquipData strom, int idx)
        {
            HeraldrySet dataRef = da.refData;
            if (dataRef == null)
            {
                return -1;
            }
            int len = dataRef.list_parts.Count;
            for (int i = 0; i < len; i++)
            {
                int stormId = dataRef.list_parts[i];
                if (stormId == strom.dataRef.real_id)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Returns the first set whose pos1..pos4 holds the piece's real_id. If several sets match,
        /// dictionary enumeration order decides which one is returned; null means no match.
        /// </summary>
        public HeraldrySet FindHeraldryByEquip(EquipData strom)
        {
            Dictionary<int, HeraldrySet> data_dic = EquipRepository.Ins.dic_heraldrys;
            foreach (KeyValuePair<int, HeraldrySet> kv in data_dic)
            {
                HeraldrySet infoRef = kv.Value;
                if (infoRef.pos1 == strom.dataRef.real_id || infoRef.pos2 == strom.dataRef.real_id ||
                    infoRef.pos3 == strom.dataRef.real_id || infoRef.pos4 == strom.dataRef.real_id)
                {
                    return infoRef;
                }
            }
            return null;
        }
        public HeraldrySet FindHeraldryByData(Artifact strom)
        {
            Dictionary<int, HeraldrySet> data_dic = EquipRepository.Ins.dic_heraldrys;
            foreach (KeyValuePair<int, HeraldrySet> kv in data_dic)
            {
                HeraldrySet infoRef = kv.Value;
                if (infoRef.pos1 == strom.real_id || infoRef.pos2 == strom.real_id ||
                    infoRef.pos3 == strom.real_id || infoRef.pos4 == strom.real_id)
                {
                    return infoRef;
                }
            }
            return null;
        }
        //获取装备的武器
        public List<EquipData> GetEquippedItems()
        {
            List<EquipData> curWeapons = new List<EquipData>();
            for (int i = 0; i < max_equips; i++)
            {
                if (list_equips[i] != null)
                {
                    curWeapons.Add(list_equips[i]);
                }
            }
            return curWeapons;
        }
        /// <summary>
        /// Expects a dictionary with an "items" list, plus the "current" and "table" keys used by
        /// ApplyHeraldryTable. The backpack's equips are replaced with the parsed items before the
        /// table is applied. This order matters because table pieces are found by uuid in the
        /// backpack, and AddEquip then takes them back out.
        /// </summary>
        public void LoadFromServer(object objs)
        {
            clear();
            BackpackManager.Instance.RemoveAllEquips();
            IDictionary dic = (IDictionary)objs;
            object items = dic["items"];
            List<object> objList = items as List<object>;
            int len = objList.Count;
            List<EquipData> newEquips = new List<EquipData>();
            for (int i = 0; i < len; i++)
            {
                IDictionary equip = (IDictionary)objList[i];
                EquipData _X = ServerSyncHandlers.ParseBabyEntry(equip);
                newEquips.Add(_X);
            }
            int countLen = newEquips.Count;
            for (int i = 0; i < countLen; i++)
            {

                BackpackManager.Instance.ReplaceEquip(newEquips[i]);
            }

            ApplyHeraldryTable(objs);
            GameEvents.Dispatch(GameEvents.PACK_UPDATE);
            newEquips.Clear();
        }
        //查找武将排上的纹章
        public Heraldry GetHeraldry(int hid)
        {
            Heraldry da = null;
            dic_heraldrys.TryGetValue(hid, out da);
            return da;
        }
        /// <summary>
        /// For each table row {id, row}, pieces are looked up by uuid in the backpack and appended
        /// to that heraldry through AddEquip. Unknown heraldry ids are skipped. Unknown uuids are
        /// logged. Pieces already in list_equip are kept, not cleared.
        /// </summary>
        public void ApplyHeraldryTable(object objs)
        {
            IDictionary dic = objs as IDictionary;

            int curHeraldryId = Convert.ToInt32(dic["current"]);
            curHeraldryBase = GetHeraldry(curHeraldryId);

            //返回slots里的数据
            object slots = dic["table"];
            List<object> slotsList = slots as List<object>;
            int len = slotsList.Count;

            for (int i = 0; i < len; i++)
            {
                IDictionary slotData = slotsList[i] as IDictionary;
                int heraldryID = Convert.ToInt32(slotData["id"]);

                //循环纹章里排上的碎片
                List<object> pieceIdList = slotData["row"] as List<object>;
                Heraldry da = GetHeraldry(heraldryID);
                if (da != null)
                {
                    int pieceCount = pieceIdList.Count;
                    for (int j = 0; j < pieceCount; j++)
                    {
                        String pieceId = pieceIdList[j].ToString();
                        EquipData _X = BackpackManager.Instance.FindEquipByUuid(pieceId);
                        if (_X != null)
                        {
                            da.AddEquip(_X, 1);
                        }
                        else
                        {
                            Debug.LogError("找不到该纹章碎片： " + pieceIdList[j].ToString());
                        }
                    }
                    //如果是当前使用纹章
                    if (da == curHeraldryBase)
                    {
                        ReloadSlotsFromHeraldry();
                    }
                }


            }

        }


        /// <summary>
        /// Each parsed item goes into the backpack through ReplaceEquip, and a single PACK_UPDATE
        /// follows the whole batch.
        /// </summary>
        public void ApplyItemUpdates(object objs)
        {
            List<object> objList = objs as List<object>;
            int len = objList.Count;
            for (int i = 0; i < len; i++)
            {
                IDictionary equip = (IDictionary)objList[i];
                EquipData _X = ServerSyncHandlers.ParseBabyEntry(equip);
                BackpackManager.Instance.ReplaceEquip(_X);
            }
            GameEvents.Dispatch(GameEvents.PACK_UPDATE);
        }
        //获取存心背包武器
        private EquipData getSaveyInBag(string uid, List<EquipData> bags)
        {
            // "0" stands for no item.
            if (uid == "0")
            {
                return null;
            }
            int len = bags.Count;
            for (int i = 0; i < len; i++)
            {
                EquipData equip = bags[i];
                if (equip.uuid == uid)
                {
                    // Removing the match from the caller's list keeps a later call from returning
                    // the same equip twice.
                    bags.Remove(equip);
                    return equip;
                }
            }
            return null;
        }
        public void InitSlots()
        {
            for (int i = 0; i < max_equips; i++)
            {

                list_equips.Add(null);
            }
        }
        //检查是否装备了同一件武器
        public int CanEquipInSlot(int _pos, EquipData _strom)
        {
            int cLen = list_equips.Count;
            int realId = _strom.dataRef.id;
            EquipData curStrom = GetEquipAtSlot(_pos);
            if (curStrom != null)
            {
                if (curStrom.dataRef.id == realId)
                {
                    return 0;
                }
            }
            for (int i = 0; i < cLen; i++)
            {
                EquipData c = list_equips[i];
                if (c == null)
                {
                    continue;
                }
                if (c.dataRef.id == realId)
                {
                    return -1;
                }
            }
            return 0;
        }
        /// <summary>
        /// 计算装备武器数值
        /// </summary>
        public void ApplyEquipEffects()
        {
            List<HeroData> fws = new List<HeroData>();
            fws.Add((HeroData)PlayerManager.Ins.theMe);
            List<HeroData> babys = BabyPackManager.Ins.list_baby_SB;
            int len = babys.Count;
            //装备只对部队(部队出战就装备，不出战就不装备)
            for (int i = 0; i < len; i++)
            {
                HeroData baby = babys[i];
                if (baby != null)
                {
                    fws.Add(baby);
                }
            }
            baseEquipStorms(list_equips, fws);
        }

        /// <summary>
        /// Applies the same equip list to each unit in order.
        /// </summary>
        public void baseEquipStorms(List<EquipData> equips, List<HeroData> fws)
        {
            int len = fws.Count;
            for (int i = 0; i < len; i++)
            {
                HeroData baby = fws[i];
                ApplyEffectsToUnit(equips, baby);
            }
        }

        public void ApplyEffectsToUnit(List<EquipData> equips, HeroData fw)
        {
            fw.A(equips);
        }
        public EquipData GetEquipAtSlot(int pos)
        {
            // Positions are 1-based, so pos 1 reads index 0. Out-of-range positions are logged and
            // give null.
            if (pos < 1 || pos > max_equips)
            {
                Debug.LogError("查询装备，位置错误： " + pos);
                return null;
            }
            return list_equips[pos - 1];
        }
        /// <summary>
        /// Searches the slots first, then the backpack, and returns null when the uuid is in
        /// neither.
        /// </summary>
        public EquipData FindEquipByUuid(string uid)
        {
            int cLen = list_equips.Count;
            for (int i = 0; i < cLen; i++)
            {
                EquipData c = list_equips[i];
                if (c == null)
                {
                    continue;
                }
                if (c.uuid == uid)
                {
                    return c;
                }
            }
            List<EquipData> bags = BackpackManager.Instance.GetAllEquips();
            cLen = bags.Count;

            for (int i = 0; i < cLen; i++)
            {

                EquipData c = bags[i];
                if (c.uuid == uid)
                {
                    return c;
                }
            }
            return null;
        }
        /// <summary>
        /// Overwrites the slot without returning the old equip to the backpack; equip_with_uid
        /// reads it first and handles that.
        /// </summary>
        public bool SetEquipAtSlot(int pos, EquipData _strom)
        {
            if (pos < 1 || pos > max_equips)
            {
                Debug.LogError("装备，位置错误： " + pos);
                return false;
            }
            list_equips[pos - 1] = _strom;

            ApplyEquipEffects();
            return true;
        }
        /// <summary>
        /// 装备武器
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="_strom"></param>
        void equip_with_uid(int pos, EquipData _strom)
        {
            // Read before SetEquipAtSlot overwrites the slot, so the displaced equip can still be
            // put back into the backpack.
            EquipData bf_c = GetEquipAtSlot(pos);
            if (!this.SetEquipAtSlot(pos, _strom))
            {
                return;
            }
            if (bf_c != null)
            {
                BackpackManager.Instance.ReplaceEquip(bf_c);
            }
            PlayerManager.Ins.theMe.d();
            BackpackManager.Instance.RemoveEquip(_strom);
            GameEvents.Dispatch(GameEvents.PACK_UPDATE);
        }
        /// <summary>
        /// The equip argument is not read; the slot's current content is what returns to the
        /// backpack.
        /// </summary>
        void unEquip(int pos, EquipData _X)
        {
            if (pos < 1 || pos > max_equips)
            {
                Debug.LogError("装备，位置错误： " + pos);
                return;
            }
            EquipData strom = list_equips[pos - 1];
            list_equips[pos - 1] = null;
            if (strom != null)
            {
                BackpackManager.Instance.ReplaceEquip(strom);
            }
            GameEvents.Dispatch(GameEvents.PACK_UPDATE);
            ApplyEquipEffects();
            PlayerManager.Ins.theMe.d();
        }
        /// <summary>
        /// 检查神器是否可以升级
        /// </summary>
        /// <returns></returns>
        public int CheckUpgradeStatus(EquipData _x)
        {
            //check LVL
            if (_x.lvl >= _x.dataRef.lvl_limit)
            {
                return 2;
            }
            //检查资源
            List<MaterialNeed> ns = _x.c();
            int len = ns.Count;
            for (int i = 0; i < len; i++)
            {
                MaterialNeed n = ns[i];

                int hadFengyao = PlayerManager.Ins.theMe.B(n.need_id);
                if (hadFengyao < n.count)
                {
                    return 3;
                }
            }
            return 0;
        }
        /// <summary>
        /// 武器升级
        /// </summary>
        /// <param name="_x"></param>
        private void updateStorm(EquipData _x)
        {
            _x.B();
            // Effects are recomputed only when this exact instance sits in a slot.
            if (IsEquipped(_x))
            {
                ApplyEquipEffects();
            }
        }
        /// <summary>
        /// 是否装备了
        /// </summary>
        /// <param name="_x"></param>
        /// <returns></returns>
        public bool IsEquipped(EquipData _x)
        {
            for (int i = 0; i < max_equips; i++)
            {
                if (list_equips[i] == _x)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Both equips are read before either write, so the swap loses neither. Effects are not
        /// recomputed, since the same set of equips stays in place.
        /// </summary>
        void exchangeEquip(int _pos1, int _pos2)
        {
            EquipData x1 = GetEquipAtSlot(_pos1);
            EquipData x2 = GetEquipAtSlot(_pos2);
            list_equips[_pos2 - 1] = x1;
            list_equips[_pos1 - 1] = x2;
        }
        //卸载纹章
        public int off(Heraldry heraldry)
        {
            curHeraldryBase = null;
            ReloadSlotsFromHeraldry();
            return 0;
        }
        public int load(Heraldry heraldry)
        {
            curHeraldryBase = heraldry;
            ReloadSlotsFromHeraldry();
            //装备纹章
            return 0;
        }
        //向神器系统添加碎片
        public int addCX_4strom(Heraldry heraldry, EquipData _X, int heraldryType)
        {
            int canOperTag = FindPartSlot(heraldry, _X, heraldryType);
            if (canOperTag < 0)
            {
                return canOperTag;
            }
            //如果可以放，执行操作,如果该位置有武器，先卸载
            EquipData _X1 = heraldry.FindEquipByPartId(_X.dataRef.real_id);
            if (_X1 != null)
            {
                heraldry.RemoveEquip(_X1);
            }
            //设置新武器
            heraldry.AddEquip(_X, 0);

            if (heraldry == curHeraldryBase)
            {
                ReloadSlotsFromHeraldry();
            }
            return 0;
        }
        //强制卸下
        public int unloadForce(Heraldry heraldry, EquipData _X, int Idx)
        {
            int hadItemCount = BackpackManager.Instance.GetMaxCapacity();
            if (hadItemCount < 1)
            {
                return -1;
            }
            heraldry.RemoveEquip(_X);

            if (heraldry == curHeraldryBase)
            {
                ReloadSlotsFromHeraldry();
            }
            return 0;
        }
        //发送请求(合成神器)
        public int updateWeapon2Server(EquipData _X, List<EquipData> subWeaponUseList)
        {
            DataCallback callback = new DataCallback(HandleComposeCallback);
            ServerRequest request = new ServerRequest();
            request.id = NetworkManager.Ins.a();
            request.M = "hallow";
            request.aji = "qltUp";
            // Payload is the main uuid, a comma, then the material uuids joined by "_" (e.g.
            // "a1,b2_c3", or "a1,0" with no materials). OnComposeResult splits on the comma to
            // recover both parts.
            request.P = _X.uuid + "," + subWeaponUse2Str(subWeaponUseList);
            request.A(callback);
            NetworkManager.Ins.A(request);
            // The loading indicator is stopped in the reply handler.
            Loading.Ins.StartLoading();
            return 0;
        }
        //融化武器
        public int meltWeapon2Server(EquipData _X)
        {
            // Routed to OnResolveResult, which reads request.P back as the uuid of the equip to
            // remove.
            DataCallback callback = new DataCallback(HandleResolveCallbackAlt);
            ServerRequest request = new ServerRequest();
            request.id = NetworkManager.Ins.a();
            request.M = "hallow";
            request.aji = "melt";
            request.P = _X.uuid;
            request.A(callback);
            NetworkManager.Ins.A(request);
            Loading.Ins.StartLoading();
            return 0;
        }

        //subWeaponUseList转换成字符串：6_7
        public string subWeaponUse2Str(List<EquipData> subWeaponUseList)
        {
            int cLen = subWeaponUseList.Count;
            string contString = string.Empty;
            // An empty list gives "0", so the compose payload always has a second part after the
            // comma.
            if (cLen == 0)
            {
                return "0";
            }
            for (int i = 0; i < cLen; i++)
            {
                EquipData strom = subWeaponUseList[i];
                if (i > 0)
                {
                    contString += "_";
                }
                contString += strom.uuid;
            }
            return contString;
        }
        //字符串转换成subWeaponUseList
        public List<EquipData> subWeaponUse2List(string pk)
        {
            List<EquipData> subWeaponUseList = new List<EquipData>();
            string[] pks = pk.Split('_');
            int pLen = pks.Length;
            for (int i = 0; i < pLen; i++)
            {
                EquipData x = BackpackManager.Instance.FindEquipByUuid(pks[i]);
                subWeaponUseList.Add(x);
            }
            return subWeaponUseList;
        }
        //裝配（context回調）
        public int EquipAndSync(int pos, EquipData strom)
        {
            equip_with_uid(pos, strom);
            RequestApi.EquipHallow(pos, strom);
            return 0;
        }
        //卸下装备
        public int UnequipAndSync(int pos, EquipData strom)
        {
            unEquip(pos, strom);
            RequestApi.UnequipHallow(pos, strom);
            return 0;
        }
        //交换
        public int SwapSlotsAndSync(int pos_1, int pos_2)
        {
            exchangeEquip(pos_1, pos_2);
            RequestApi.ExchangeHallow(pos_1, pos_2);
            return 0;
        }

        /// <summary>
        /// Only issues RequestApi.LevelUpHallow for the equip; no local state changes here.
        /// </summary>
        public int RemoveEquipSync(EquipData strom)
        {
            RequestApi.LevelUpHallow(strom);
            return 0;

        }


        /// <summary>
        /// Returns null when the repository has no artifact for the id.
        /// </summary>
        public EquipData getFuncBaseData(int id, int lvl, string uuid, int bornTime)
        {
            Artifact data = EquipRepository.Ins.GetArtifact(id);
            if (data != null)
            {
                return CreateEquipFromData(data, lvl, uuid, bornTime);
            }
            return null;

        }
        public EquipData CreateEquipFromData(Artifact dataRef, int lvl, string uuid, int bornTime)
        {
            EquipData x = new EquipData();
            x.lvl = lvl;
            x.dataRef = dataRef;
            x.SetItemRef(dataRef);
            x.a();
            x.uuid = uuid;
            x.bornTime = bornTime;
            return x;

        }
        public EquipData CreateEquipFromDataId(int id, int qualityLvl, string uuid, int bornTime)
        {
            Artifact data = EquipRepository.Ins.GetArtifact(id);
            if (data != null)
            {
                return getWeaponBase(data, qualityLvl, uuid, bornTime);
            }
            return null;

        }
        /// <summary>
        /// Unlike CreateEquipFromData, this sets qualityLvl rather than lvl, and calls a() after
        /// uuid and bornTime are assigned.
        /// </summary>
        public EquipData getWeaponBase(Artifact dataRef, int qualityLvl, string uuid, int bornTime)
        {
            EquipData x = new EquipData();
            x.qualityLvl = qualityLvl;
            x.dataRef = dataRef;
            x.SetItemRef(dataRef);
            x.uuid = uuid;
            x.bornTime = bornTime;
            x.a();
            return x;
        }
        //合并纹章属性
        public List<PropertyEntry> getBaseProps_4array(List<EquipData> array)
        {
            List<PropertyEntry> list = new List<PropertyEntry>();
            if (array == null)
            {
                return list;
            }
            int cLen = array.Count;
            for (int i = 0; i < cLen; i++)
            {
                EquipData c = array[i];
                if (c == null)
                {
                    continue;
                }
                List<PropertyEntry> list1 = c.list_prop;
                combindProps(list, list1);

            }
            return list;
        }




        void combindProps(List<PropertyEntry> list, List<PropertyEntry> list1)
        {

            int cLen = list1.Count;
            // Captured before the loop, so entries appended during this call are not searched; two
            // entries with one new prop_id in list1 stay separate.
            int cLen2 = list.Count;
            for (int i = 0; i < cLen; i++)
            {
                PropertyEntry pd = list1[i];
                bool bo = false;
                for (int j = 0; j < cLen2; j++)
                {

                    PropertyEntry pd2 = list[j];
                    if (pd2.prop_id == pd.prop_id)
                    {
                        pd2.prop_value += pd.prop_value;
                        bo = true;
                        break;
                    }
                }
                if (!bo)
                {
                    PropertyEntry data = new PropertyEntry();
                    data.prop_id = pd.prop_id;
                    data.prop_value = pd.prop_value;
                    list.Add(data);
                }
            }



        }
        /// <summary>
        /// Status 0 and codes outside 1..4 show nothing.
        /// </summary>
        public void OnEquipNoticeA(int status, IDictionary _Ds, ServerRequest request)
        {
            switch (status)
            {

                case 1:
                    //提示参数错误
                    NoticeMsg.Ins.CallNoticeMsg1Prefab("HC1", 0);
                    break;
                case 2:
                    //提示无此神器
                    NoticeMsg.Ins.CallNoticeMsg1Prefab("HC2", 0);
                    break;
                case 3:
                    //提示使用了装备中的神器
                    NoticeMsg.Ins.CallNoticeMsg1Prefab("HC3", 0);
                    break;
                case 4:
                    //提示神器处于升级队列中
                    NoticeMsg.Ins.CallNoticeMsg1Prefab("HC4", 0);
                    break;
                default:
                    break;
            }
        }
        public void OnEquipNoticeB(int status, IDictionary _Ds, ServerRequest request)
        {
            switch (status)
            {
                case 1:
                    //提示参数错误
                    NoticeMsg.Ins.CallNoticeMsg1Prefab("HC1", 0);
                    break;
                default:
                    break;
            }
        }
        //升級武器
        public void OnUpgradeResult(int status, IDictionary _Ds, ServerRequest request)
        {
            // Stopped first, so the loading indicator closes on every status.
            Loading.Ins.StopLoading();
            if (status == 0)
            {
                int lvl_up_result = Convert.ToInt32(_Ds["lvlup_result"]);
                if (lvl_up_result == 1)
                {
                    // The request payload is read as the uuid of the upgraded equip, which is
                    // looked up in the slots and then the backpack.
                    string uid = request.P;
                    EquipData _X = FindEquipByUuid(uid);
                    if (_X != null)
                    {
                        updateStorm(_X);
                        _X.b();
                    }
                    GameEvents.Dispatch(GameEvents.SHEN_QI_UPGRADE_SUCC);
                }
                else
                {
                    GameEvents.Dispatch(GameEvents.SHEN_QI_UPGRADE_FAIL);
                }
            }
            else
            {
                switch (status)
                {
                    case 1:
                        //提示仓库中无神器
                        NoticeMsg.Ins.CallNoticeMsg1Prefab("HC2", 0);
                        break;
                    case 2:
                        //已经达到满级
                        NoticeMsg.Ins.CallNoticeMsg1Prefab("HC5", 0);
                        break;
                    case 3:
                        //纹晶代币不足
                        NoticeMsg.Ins.CallNoticeMsg1Prefab("HC6", 0);
                        break;
                    case 4:
                        //冶炼精华不足
                        NoticeMsg.Ins.CallNoticeMsg1Prefab("HC7", 0);
                        break;
                    default:
                        break;
                }
                // Every non-zero status is logged, including codes that show no notice.
                Debug.LogError("升级神器错误: " + status);
            }
        }


        public void OnEquipNoticeC(int status, IDictionary _Ds, ServerRequest request)
        {
            switch (status)
            {
                case 1:
                    //提示参数错误
                    NoticeMsg.Ins.CallNoticeMsg1Prefab("HC1", 0);
                    break;
                default:
                    break;
            }
        }
        public void OnMeltNotice(int status, IDictionary _Ds, ServerRequest request)
        {
        }
        //分解神器
        public void OnResolveResult(int status, IDictionary _Ds, ServerRequest request)
        {
            Loading.Ins.StopLoading();
            switch (status)
            {
                case 0:
                    // Logs the value left by the previous resolve, since is_baoji is overwritten
                    // below.
                    Debug.Log(curResolve.is_baoji);
                    EquipData delete_X = BackpackManager.Instance.FindEquipByUuid(request.P);
                    if (delete_X != null) { BackpackManager.Instance.RemoveEquip(delete_X); }
                    // 是否暴击
                    curResolve.is_baoji = Convert.ToBoolean(_Ds["big"]);
                    IDictionary dic_items = _Ds["reward"] as IDictionary;
                    curResolve.rew.init(dic_items);


                    string uid = request.P;
                    BackpackManager.Instance.RemoveEquip(BackpackManager.Instance.FindEquipByUuid(uid));
                    if (CB_Obj != null && CallbackFunction != string.Empty)
                    {
                        CB_Obj.SendMessage(CallbackFunction, SendMessageOptions.DontRequireReceiver);
                    }

                    // Only the first reward item is shown; when is_baoji is true, the particle
                    // effect is played in addition.
                    if (curResolve.rew.itemResourceList.Count > 0 && !curResolve.is_baoji)
                    {
                        NoticeMsg.Ins.CallNoticeMsg("分解成功", "DT68", curResolve.rew.itemResourceList[0].item_data.icon_atlas, curResolve.rew.itemResourceList[0].item_data.icon_spriteName, curResolve.rew.itemResourceList[0].item_data.quality, curResolve.rew.itemResourceList[0].count);
                        SoundMag.Ins.Play("IMMOLATION1", false, PlayTrackKind.PT_Effect);
                    }
                    else if (curResolve.rew.itemResourceList.Count > 0 && curResolve.is_baoji)
                    {
                        NoticeMsg.Ins.CallNoticeMsg("分解成功", "DT68", curResolve.rew.itemResourceList[0].item_data.icon_atlas, curResolve.rew.itemResourceList[0].item_data.icon_spriteName, curResolve.rew.itemResourceList[0].item_data.quality, curResolve.rew.itemResourceList[0].count);
                        SoundMag.Ins.Play("IMMOLATION1", false, PlayTrackKind.PT_Effect);
                        NoticeMsg.Ins.PlayParticleEffect(NoticeMsg.Ins.DecomposePanel);
                    }
                    break;
                case 1:
                    NoticeMsg.Ins.CallNoticeMsg1Prefab("DT112", 0);
                    break;
                default:
                    break;
            }
        }
        //合成神器数据回调
        public void OnComposeResult(int status, IDictionary _DSR, ServerRequest request)
        {
            Loading.Ins.StopLoading();
            switch (status)
            {
                case 0:
                    // fsp[0] is the main uuid and fsp[1] the material list, following the format
                    // built in updateWeapon2Server.
                    string[] fsp = request.P.Split(',');
                    List<EquipData> ws = subWeaponUse2List(fsp[1]);
                    BackpackManager.Instance.RemoveEquips(ws);
                    string uid = fsp[0];
                    EquipData _X = BackpackManager.Instance.FindEquipByUuid(uid);
                    if (_X == null)
                    {
                        // An equip not in the backpack is searched for inside every heraldry; the
                        // check at the top stops the scan after the first match.
                        foreach (KeyValuePair<int, Heraldry> kv in dic_heraldrys)
                        {
                            if (_X != null)
                            {
                                break;
                            }
                            Heraldry da = kv.Value;
                            int len = da.list_equip.Count;
                            for (int i = 0; i < len; i++)
                            {
                                EquipData c = da.list_equip[i];
                                if (c.uuid == uid)
                                {
                                    _X = c;

                                    if (_X.F() != 0)
                                    {
                                        EquipData newX = _X.d();
                                        // The result of d() takes the old entry's index, is passed
                                        // the old host, and the slot mirror is refreshed if this
                                        // is the current heraldry.
                                        da.list_equip[i] = newX;

                                        newX.A(_X.host);
                                        newX.b();
                                    }
                                    if (da == curHeraldryBase)
                                    {
                                        ReloadSlotsFromHeraldry();
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else if (_X.F() != 0)
                    {
                        EquipData newX = _X.d();
                        //如果进化了
                        BackpackManager.Instance.ReplaceEquipReference(_X, newX);
                    }
                    if (CB_Obj != null && CallbackFunction != string.Empty)
                    {
                        CB_Obj.SendMessage(CallbackFunction, SendMessageOptions.DontRequireReceiver);
                    }
                    break;
                case 1:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// These static methods fit the DataCallback signature and reach the singleton through
        /// Instance, which creates it on first use.
        /// </summary>
        public static void HandleHallowCallback(int status, IDictionary data, ServerRequest request)
        {
            Instance.OnEquipNoticeA(status, data, request);
        }
        public static void HandleSlotCallback(int status, IDictionary data, ServerRequest request)
        {
            Instance.OnEquipNoticeB(status, data, request);
        }
        public static void HandleUpgradeCallback(int status, IDictionary data, ServerRequest request)
        {
            Instance.OnUpgradeResult(status, data, request);
        }
        public static void HandleResolveCallback(int status, IDictionary data, ServerRequest request)
        {
            Instance.OnEquipNoticeC(status, data, request);
        }
        public static void HandleComposeCallback(int status, IDictionary data, ServerRequest request)
        {
            Instance.OnComposeResult(status, data, request);
        }
        public static void HandleMeltCallback(int status, IDictionary data, ServerRequest request)
        {
            Instance.OnMeltNotice(status, data, request);
        }
        public static void HandleResolveCallbackAlt(int status, IDictionary data, ServerRequest request)
        {
            Instance.OnResolveResult(status, data, request);
        }
    }
    /// <summary>
    /// Holds the outcome of the latest resolve, so the CB_Obj message target can read is_baoji and
    /// the rewards from curResolve.
    /// </summary>
    public class ResolveState
    {
        public bool is_baoji;
        public RewardBundle rew = new RewardBundle();
    }
}
