/*
 * Keeps the client-side baby roster: the whole owned pack with each baby's rest or fight state, a
 * fixed row of four fight slots, a second collection keyed by real id that holds called babies and
 * their troop blood, and the pack's purchasable capacity. Server data comes in through
 * LoadBabiesFromData, LoadBabyData and LoadTroopBlood. UI actions call the Start, Request and
 * Submit methods, which send a RequestApi call, and the Start and Request methods also show a
 * loading indicator first. The static Handle*Callback methods forward each reply to the
 * singleton's On*Result handler. Each handler stops the loading indicator, then updates the lists,
 * dispatches GameEvents or messages a GameObject by method name. Fighting babies stay in
 * list_rest_babys, and their State together with their slot in list_fightBabys marks them as
 * fighting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Attributes;
using Equipment;
using App.GameFlags;
using App.ServerConfig;
using App.Inventory;
using Battle;
using BattleModel;
using Interface;

namespace App.Babies
{
    public class BabyPackManager : GameModule
    {
        private static BabyPackManager instance = null;
        /// <summary>
        /// Number of fight slots. The constructor fills list_fightBabys with this many nulls, and
        /// SetMaxFightBaby clamps to it.
        /// </summary>
        public static int last_max_baby = 4;
        /// <summary>
        /// Fixed-length slot row indexed by position. Empty slots hold null rather than being
        /// removed, so positions stay stable for ValidateFightSlot, PutFightBaby and
        /// GetFightSlotIndex.
        /// </summary>
        public List<HeroData> list_fightBabys;
        public int max_fight_baby = 1;
        public List<RoleDestinyInfo> list_can_employ = new List<RoleDestinyInfo>();
        /// <summary>
        /// Holds every baby in the pack, whatever its State. Fighting babies stay here too, which
        /// is why the fight-related lookups go through FindRestBaby.
        /// </summary>
        public List<HeroData> list_rest_babys = new List<HeroData>();
        /// <summary>
        /// Base capacity before purchases. GetTotalBabyCount adds onceBuyCount for each purchase
        /// counted in thisBuyTimes.
        /// </summary>
        public int cur_baby_count = 50;
        public int onceBuyCount = 5;
        public int max_baby_count;
        /// <summary>
        /// Purchases made so far. OnBuyResult increments it, which raises both the capacity and the
        /// next GetBuyPrice.
        /// </summary>
        public int thisBuyTimes;
        /// <summary>
        /// Babies keyed by prop.real_id and filled by LoadBabyData. This list is separate from
        /// list_rest_babys, and it is the only list that Reset clears.
        /// </summary>
        public List<HeroData> list_baby_SB = new List<HeroData>();
        /// <summary>
        /// Set once LoadTroopBlood has applied the server's blood values.
        /// </summary>
        public bool baby_yz_blood_init;
        /// <summary>
        /// Ratio taken from self_blood_add divided by 100 and used by CalcYzBloodLimit.
        /// </summary>
        public float yz_blood_beilv;

        /// <summary>
        /// Target object and method name that OnQualityUpResult messages on success. Both must be
        /// set before the request is sent.
        /// </summary>
        public string UpQuality_FunName = string.Empty;

        public GameObject UpQuality_FunObj;



        /// <summary>
        /// OnStarUpResult messages this object only when it is non-null and the method name is
        /// non-empty.
        /// </summary>
        public GameObject UpStar_Obj;
        public string UpStar_Fun;



        /// <summary>
        /// OnExchangeResult messages this object on success without checking it for null.
        /// </summary>
        public GameObject Duihuan_Obj;
        public string Duihuan_Fun;


        /// <summary>
        /// OnBabyResult and OnBabyLevelResult send BabyFun to this object with Baby_realId.
        /// OnBabyResult also sends Baby_NeedSpId unless that value is -1.
        /// </summary>
        public GameObject BabyObj;
        public string BabyFun;
        public int Baby_realId;
        public int Baby_NeedSpId;

        /// <summary>
        /// Creates the single instance on first access. Instance at the end of the class returns
        /// the same object.
        /// </summary>
        public static BabyPackManager Ins
        {
            get
            {
                if (null == instance)
                {
                    instance = new BabyPackManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Pre-fills every slot with null, so list_fightBabys[pos] can be read or assigned for pos
        /// 0 to last_max_baby - 1 without growing the list.
        /// </summary>
        public BabyPackManager()
        {
            list_fightBabys = new List<HeroData>(last_max_baby);
            for (int i = 0; i < last_max_baby; i++)
            {
                list_fightBabys.Add(null);
            }
        }

        /// <summary>
        /// Clears only list_baby_SB. The pack, the fight slots and the purchase count are left as
        /// they are.
        /// </summary>
        public override void Reset()
        {
            list_baby_SB.Clear();
        }

        /// <summary>
        /// Clamps to last_max_baby and logs an error when the request is larger, e.g. 6 becomes 4.
        /// The slot row itself is not resized.
        /// </summary>
        public void SetMaxFightBaby(int num)
        {
            max_fight_baby = num;
            if (max_fight_baby > last_max_baby)
            {
                max_fight_baby = last_max_baby;
                Debug.LogError("宝宝数量不能大于最终数量");
            }
        }

        /// <summary>
        /// Reapplies the current heraldry equipment list to each non-null baby in list_baby_SB.
        /// </summary>
        public void RefreshBabyEquips()
        {
            int cnt = list_baby_SB.Count;
            for (int i = 0; i < cnt; i++)
            {
                HeroData baby = list_baby_SB[i];
                if (null != baby)
                {
                    baby.A(HeraldryEquipManager.Instance.list_equips);
                }
            }
        }

        /// <summary>
        /// Marks every baby in list_baby_SB as resting and, when doSave is true, calls D on each
        /// one. The slots in list_fightBabys are not cleared here.
        /// </summary>
        public void RestAllBabies(bool doSave)
        {
            int cnt = list_baby_SB.Count;
            for (int i = 0; i < cnt; i++)
            {
                HeroData baby = list_baby_SB[i];
                baby.State = BabyStatus.baby_rest;

                if (true == doSave)
                {
                    baby.D();
                }
            }
        }

        /// <summary>
        /// Reads the pack's maximum size from the shop config's heroPackCfg. GetRemainingBuyTimes
        /// reads max_baby_count, so this must run first.
        /// </summary>
        public void LoadMaxBabyCount()
        {
            object pack = ConfigHub.Ins.a(7);
            ShopConfig heroPack = pack as ShopConfig;

            max_baby_count = heroPack.heroPackCfg.maxCount;
        }

        /// <summary>
        /// Capacity is the base plus the bought slots, e.g. 50 + 2 purchases * 5 = 60.
        /// </summary>
        public int GetTotalBabyCount()
        {
            return cur_baby_count + thisBuyTimes * onceBuyCount;
        }

        /// <summary>
        /// Capacity minus the babies held, never below zero. With capacity 60 and 58 babies the
        /// result is 2; with 62 babies it is 0.
        /// </summary>
        public int GetFreeBabySlots()
        {
            int cur_baby_count = this.GetTotalBabyCount();
            int rest_baby_count = list_rest_babys.Count;

            int enableList = cur_baby_count - rest_baby_count;

            if (enableList <= 0)
            {
                enableList = 0;
            }
            return enableList;
        }

        /// <summary>
        /// Integer division of what remains of max_baby_count after the bought slots, divided by
        /// the purchase size. For example, max 100 with 2 purchases of 5 gives (100 - 10) / 5 = 18.
        /// The base cur_baby_count is not subtracted.
        /// </summary>
        public int GetRemainingBuyTimes()
        {
            int needBuyTimes = (max_baby_count - thisBuyTimes * onceBuyCount) / onceBuyCount;
            return needBuyTimes;
        }

        /// <summary>
        /// True when the babies held reach or exceed capacity, which is the same condition under
        /// which GetFreeBabySlots returns 0.
        /// </summary>
        public bool IsBabyPackFull()
        {
            int cur_baby_count = this.GetTotalBabyCount();
            int rest_baby_count = list_rest_babys.Count;

            if (cur_baby_count <= rest_baby_count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The price grows linearly with purchases, and the next purchase is number thisBuyTimes +
        /// 1. For example, base 100, delta 50 and 2 earlier purchases give 100 + 50 * 3 = 250.
        /// </summary>
        public int GetBuyPrice()
        {
            object pack = ConfigHub.Ins.a(7);
            ShopConfig heroPack = pack as ShopConfig;
            int buyCost = heroPack.heroPackCfg.buyPrice.baseValue + heroPack.heroPackCfg.buyPrice.delta * (thisBuyTimes + 1);
            return buyCost;
        }

        /// <summary>
        /// Collects the called babies in list_baby_SB that are resting, then always appends the
        /// player's own hero last, so the result is never empty.
        /// </summary>
        public List<HeroData> GetCallableBabies()
        {
            List<HeroData> list_showBaby = new List<HeroData>();
            for (int i = 0; i < list_baby_SB.Count; i++)
            {
                HeroData baby = list_baby_SB[i];
                if (null != baby)
                {
                    if (baby.is_call)
                    {
                        if (baby.State == BabyStatus.baby_rest)
                        {
                            list_showBaby.Add(baby);
                        }
                    }
                }
            }
            list_showBaby.Add(PlayerManager.Ins.theMe);
            return list_showBaby;
        }

        /// <summary>
        /// Returns the occupied slots in slot order with the nulls dropped, so indexes in the
        /// result no longer match slot positions.
        /// </summary>
        public List<HeroData> GetActiveFightBabies()
        {
            List<HeroData> list_fight_baby = new List<HeroData>();
            int max_fightCnt = this.list_fightBabys.Count;
            for (int i = 0; i < max_fightCnt; i++)
            {
                if (null != this.list_fightBabys[i])
                {
                    list_fight_baby.Add(this.list_fightBabys[i]);
                }
            }
            return list_fight_baby;
        }

        /// <summary>
        /// Delegates to the team manager and does not read any list kept here.
        /// </summary>
        public List<HeroData> LoadBabyList()
        {
            return TeamManager.Instance.GetTeamRoles();
        }

        /// <summary>
        /// Works out how far a skill can level toward the baby's level with the money the player
        /// holds. Starting at the skill's level, each step costs cfg.baseMerit times the two GQ
        /// factors, rounded, and steps are paid in order until one is unaffordable. Returns the new
        /// level and fills needResource with one entry of itemID 1 holding the summed cost. Returns
        /// -1 when the skill already matches the baby's level, when a step has no config, or when
        /// not even the first step is affordable.
        /// </summary>
        public int PlanSkillUpgrade(HeroData baby, SkillData skill, out List<item_up_need> needResource)
        {
            List<item_up_need> result = new List<item_up_need>();
            needResource = result;
            int lvl2 = skill.lvl;
            int lvl = baby.lvl;
            int max_lvl = lvl2;
            // Money is spent only locally to bound the loop; nothing is deducted from the player
            // here.
            int money = PlayerManager.Ins.theMe.B(1);
            if (lvl2 == lvl)
            {
                return -1;
            }
            int totalCost = 0;
            int typeFactor = 0;
            // The code passes typeFactor - 1 onward, so mustKill skills use 1 and all other skills
            // use 0.
            if (skill.type == SkillTargetFlag.mustKill)
            {
                typeFactor = 2;
            }
            else
            {
                typeFactor = 1;
            }
            item_up_need item = new item_up_need();
            // For example, with skill level 3, baby level 6, 30 money and step costs of 10, 20 and
            // 40: steps 3 to 4 and 4 to 5 are paid for a total of 30, step 5 to 6 is not, so 5 is
            // returned with a cost of 30.
            for (int i = lvl2; i < lvl; i++)
            {
                Gq cfg = GQ.Ins.b(i);
                if (cfg == null)
                {
                    Debug.LogError("没有该技能升级配置");
                    return -1;
                }
                int cost = Mathf.RoundToInt(cfg.baseMerit * GQ.Ins.A(typeFactor - 1) * GQ.Ins.a(skill.quality));
                if (money >= cost)
                {
                    totalCost += cost;
                    money -= cost;
                    max_lvl = (i + 1);
                }
                else
                {
                    break;
                }
            }
            if (lvl2 == max_lvl)
            {
                return -1;
            }
            item.itemCount = totalCost;
            item.itemID = 1;
            result.Add(item);
            return max_lvl;
        }

        /// <summary>
        /// Builds a HeroData from each server dictionary, applies its skill list and calls j.
        /// Resting babies are added to the pack, and also to ret_list when one is given. Babies
        /// that arrive already in fight state are only logged and are not added anywhere.
        /// </summary>
        public void LoadBabiesFromData(List<object> object_list, List<HeroData> ret_list)
        {
            int count = object_list.Count;
            for (int i = 0; i < count; i++)
            {
                IDictionary item = (IDictionary)object_list[i];
                object target_list_data = item["skill"];

                IList<object> skill_list = target_list_data as IList<object>;
                HeroData SB = ServerSyncHandlers.CreateBabyFromData(item);
                ServerSyncHandlers.ApplySkillList(SB, skill_list);

                SB.j();

                if (SB.State == BabyStatus.baby_rest)
                {
                    this.AddRestBaby(SB);
                    if (null != ret_list)
                    {
                        ret_list.Add(SB);
                    }
                }


                if (SB.State == BabyStatus.baby_fight)
                {
                    Debug.LogError("不能直接召唤和诞生战斗的宝宝");
                }
            }
        }

        /// <summary>
        /// Babies in any other state are ignored. A fight baby goes to AddFightBaby, which appends
        /// after the fixed slots rather than filling one of them.
        /// </summary>
        public void PlaceBabyByState(HeroData baby)
        {
            if (baby.State == BabyStatus.baby_rest)
            {
                this.AddRestBaby(baby);
            }
            else if (baby.State == BabyStatus.baby_fight)
            {
                this.AddFightBaby(baby);
            }
        }

        /// <summary>
        /// Returns -1 when the uuid is already present. Otherwise it adds the baby and returns the
        /// new pack size.
        /// </summary>
        public int AddRestBaby(HeroData baby)
        {
            if (null != this.FindRestBaby(baby.uuid))
            {
                return -1;
            }
            list_rest_babys.Add(baby);
            return list_rest_babys.Count;
        }

        public HeroData FindRestBaby(string uuid)
        {
            for (int i = 0; i < list_rest_babys.Count; i++)
            {
                HeroData info = list_rest_babys[i];
                if (info.uuid == uuid)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Appends to the end of the slot list with no duplicate check. It does not fill an
        /// existing null slot, so the list grows beyond last_max_baby entries.
        /// </summary>
        public int AddFightBaby(HeroData baby)
        {
            list_fightBabys.Add(baby);
            return list_fightBabys.Count;
        }

        /// <summary>
        /// Searches only list_rest_babys, which also holds the fighting babies.
        /// </summary>
        public HeroData FindBaby(string uuid)
        {
            return FindRestBaby(uuid);
        }

        /// <summary>
        /// Logs each baby's uuid and quality through LogError, labelled by its fight or rest state.
        /// </summary>
        public void LogRestBabies()
        {
            for (int i = 0; i < this.list_rest_babys.Count; i++)
            {
                HeroData restBaby = this.list_rest_babys[i];
                if (restBaby.State == BabyStatus.baby_fight)
                {
                    Debug.LogError("该宝宝出战： " + restBaby.uuid + " 品质： " + restBaby.prop.quality);
                }
                else if (restBaby.State == BabyStatus.baby_rest)
                {
                    Debug.LogError("该宝宝休息 ： " + restBaby.uuid + " 品质： " + restBaby.prop.quality);
                }
            }
        }

        /// <summary>
        /// Swaps a new HeroData in for the one with this uuid and carries its State over. If that
        /// state is fight, the matching fight slot is also pointed at the new object, so both lists
        /// refer to the same instance. Nothing changes when the uuid is absent.
        /// </summary>
        public void ReplaceRestBaby(string uuid, HeroData toChange)
        {
            for (int i = 0; i < this.list_rest_babys.Count; i++)
            {
                HeroData restBaby = this.list_rest_babys[i];
                if (restBaby.uuid == uuid)
                {
                    toChange.State = restBaby.State;
                    list_rest_babys[i] = toChange;

                    if (toChange.State == BabyStatus.baby_fight)
                    {
                        int fightCnt = list_fightBabys.Count;
                        for (int j = 0; j < fightCnt; j++)
                        {
                            if (null != this.list_fightBabys[j] && this.list_fightBabys[j].uuid == uuid)
                            {
                                list_fightBabys[j] = toChange;
                                break;
                            }
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Returns a single cost entry of itemID 2 whose count is the tavern entry's repute for
        /// this id.
        /// </summary>
        public List<item_up_need> BuildReputeCost(int id)
        {
            List<item_up_need> result = new List<item_up_need>();
            item_up_need item = new item_up_need();
            RoleDestinyInfo babyRef = RoleConfigStore.Instance.GetTavern(id);
            item.itemCount = babyRef.repute;
            item.itemID = 2;
            result.Add(item);
            return result;
        }

        public HeroData FindFightBaby(string uuid)
        {
            foreach (HeroData baby in this.list_fightBabys)
            {
                if (null == baby)
                {
                    continue;
                }
                else
                {
                    if (baby.uuid == uuid)
                    {
                        return baby;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gives the same result as GetActiveFightBabies: a new list of the non-null slots.
        /// </summary>
        public List<HeroData> CopyFightBabies()
        {
            List<HeroData> list_fight_baby = new List<HeroData>();
            for (int i = 0; i < list_fightBabys.Count; i++)
            {
                if (null != list_fightBabys[i])
                {
                    list_fight_baby.Add(list_fightBabys[i]);
                }
            }
            return list_fight_baby;
        }

        /// <summary>
        /// Removes the baby from the pack and empties its fight slot while keeping slot positions.
        /// BABY_PACK_UPDATE is dispatched after each removal that actually happens. The return
        /// value is false in every case.
        /// </summary>
        public bool RemoveBaby(string uuid)
        {
            HeroData baby = FindRestBaby(uuid);
            if (null != baby)
            {
                this.list_rest_babys.Remove(baby);
                GameEvents.Dispatch(GameEvents.BABY_PACK_UPDATE);
            }
            baby = FindFightBaby(uuid);
            if (null != baby)
            {
                this.list_fightBabys[this.list_fightBabys.IndexOf(baby)] = null;
                GameEvents.Dispatch(GameEvents.BABY_PACK_UPDATE);
            }
            return false;
        }


        /// <summary>
        /// idx advances on every slot, null or not, so the result is the slot position. The method
        /// returns -1 when no slot holds this uuid.
        /// </summary>
        public int GetFightSlotIndex(string uuid)
        {
            int cnt = list_fightBabys.Count;
            int idx = 0;
            for (int i = 0; i < cnt; i++)
            {
                HeroData bc = list_fightBabys[i];
                if (null != bc)
                {
                    if (bc.uuid == uuid)
                    {
                        return idx;
                    }

                }
                idx++;
            }
            return -1;
        }

        /// <summary>
        /// Checks whether a pack baby may go into slot pos. Returns -5 when the uuid is not in the
        /// pack, -4 when the baby already fights, -6 for material-type roles, and -3 when another
        /// fighting baby shares its real_id. Returns 0 when allowed, including when slot pos
        /// already holds the same real_id, because PutFightBaby withdraws that occupant. pos must
        /// be a valid slot index.
        /// </summary>
        public int ValidateFightSlot(int pos, string uuid)
        {
            HeroData item = Ins.FindRestBaby(uuid);
            if (null == item)
            {
                Debug.LogError("根本没这个宝宝,出战错误");
                return -5;
            }
            if (item.State == BabyStatus.baby_fight)
            {
                Debug.LogError("该宝宝已经出战,出战错误: " + item.nickName);
                return -4;
            }
            else if (item.prop.role_type == RoleType.RT_CAILIAO)
            {
                return -6;
            }

            HeroData tmpBC = list_fightBabys[pos];

            if (null != tmpBC)
            {
                if (tmpBC.prop.real_id == item.prop.real_id)
                {
                    return 0;
                }
            }

            List<HeroData> list_fight_baby = this.GetActiveFightBabies();
            int cnt = list_fight_baby.Count;

            for (int i = 0; i < cnt; i++)
            {
                HeroData bc = list_fight_baby[i];
                //是否召唤过该类型宝宝 ID不同 但是是同一类型
                if (null != bc)
                {
                    if (bc.prop.real_id == item.prop.real_id && uuid != bc.uuid)
                    {
                        return -3;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Looks the baby up in the pack by uuid and places it in slot pos. ValidateFightSlot is
        /// not run here.
        /// </summary>
        public void AssignFightBaby(int pos, string uuid)
        {
            HeroData item = Ins.FindRestBaby(uuid);
            PutFightBaby(pos, item);
            PlayerManager.Ins.theMe.d();
        }

        /// <summary>
        /// An occupied slot is first emptied through WithdrawFightBaby, so the old baby goes back
        /// to rest before the new one takes the slot and is set to fight. Then the player is
        /// updated through d and is_baby_change is set on HeroUpgradeManager.
        /// </summary>
        public void PutFightBaby(int pos, HeroData item)
        {
            if (Ins.list_fightBabys[pos] != null)
            {
                this.WithdrawFightBaby(list_fightBabys[pos].uuid);
            }
            //初始值
            int yuanshiX = item.K();
            Ins.list_fightBabys[pos] = item;
            item.State = BabyStatus.baby_fight;

            PlayerManager.Ins.theMe.d();
            HeroUpgradeManager.Instance.is_baby_change = true;
        }

        /// <summary>
        /// Requires the baby to be in the pack with fight state and in a slot; otherwise it logs an
        /// error and returns. On success the slot becomes null and the baby rests. If the baby was
        /// captain, the player's hero is made captain through the team manager before the baby's
        /// flag is cleared.
        /// </summary>
        public void WithdrawFightBaby(string uuid)
        {
            HeroData target = FindRestBaby(uuid);
            if (null == target || target.State != BabyStatus.baby_fight)
            {
                Debug.LogError("出战宝宝错误" + uuid);
                return;
            }
            int index = GetFightSlotIndex(uuid);
            if (index == -1)
            {
                Debug.LogError("出战宝宝错误" + uuid);
                return;
            }

            list_fightBabys[index] = null;
            target.State = BabyStatus.baby_rest;
            HeroUpgradeManager.Instance.is_baby_change = true;
            PlayerManager.Ins.theMe.d();
            if (target.isCaptain)
            {
                TeamManager.Instance.SetCaptainAndSend(PlayerManager.Ins.theMe);
                target.isCaptain = false;
            }
        }

        /// <summary>
        /// Returns an empty bundle and does not read its argument.
        /// </summary>
        public RewardBundle NewSacrificeResult(HeroData T)
        {
            return new RewardBundle();
        }

        /// <summary>
        /// Passes the baby to ApplyQualityLevel with a local counter that is then discarded, and
        /// returns what that call returns.
        /// </summary>
        public HeroData ResolveBaby(HeroData baby)
        {
            int value = 0;
            return ServerSyncHandlers.ApplyQualityLevel(baby, ref value);
        }

        /// <summary>
        /// Returns the resting pack babies whose prop.ID appears in can_use_list, each uuid once,
        /// sorted by qualityLvl ascending. For example, ids {5} with two ID-5 babies of quality 3
        /// and 1 gives them in the order 1, 3.
        /// </summary>
        public List<HeroData> FindRestBabiesByIds(List<int> can_use_list)
        {
            List<HeroData> calledList = new List<HeroData>();
            int rest_list = list_rest_babys.Count;
            int can_use_cnt = can_use_list.Count;
            for (int i = 0; i < rest_list; i++)
            {
                HeroData baby = list_rest_babys[i];
                if (baby.State != BabyStatus.baby_rest)
                {
                    continue;
                }

                for (int j = 0; j < can_use_list.Count; j++)
                {
                    int can_use_spId = can_use_list[j];
                    if (baby.prop.ID == can_use_spId)
                    {
                        if (this.ContainsBaby(calledList, baby.uuid) == false)
                        {
                            calledList.Add(baby);
                            break;
                        }
                    }
                }
            }

            if (calledList.Count != 0)
            {
                calledList.Sort((HeroData x, HeroData y) =>
                {
                    return x.qualityLvl - y.qualityLvl;
                });
            }

            return calledList;
        }

        /// <summary>
        /// Linear uuid search in the given list, used to keep duplicates out of
        /// FindRestBabiesByIds.
        /// </summary>
        private bool ContainsBaby(List<HeroData> list, string uuid)
        {
            int l_cnt = list.Count;
            for (int i = 0; i < l_cnt; i++)
            {
                HeroData go_gridInfo = list[i];
                if (go_gridInfo.uuid == uuid)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Increments sm_refCount on every baby before any equipment pass, then applies the
        /// heraldry equipment list to each baby. The argument is not read.
        /// </summary>
        public void RefreshAllBabies(HeroData T)
        {
            int baby_cnt = this.list_baby_SB.Count;
            for (int i = 0; i < baby_cnt; i++)
            {
                HeroData baby = this.list_baby_SB[i];
                baby.sm_refCount++;
            }
            for (int i = 0; i < baby_cnt; i++)
            {
                HeroData baby = this.list_baby_SB[i];
                baby.A(HeraldryEquipManager.Instance.list_equips);
            }
        }

        /// <summary>
        /// Submit methods only forward to RequestApi and, unlike the Start methods, do not show the
        /// loading indicator.
        /// </summary>
        public void SubmitBaby(HeroData baby)
        {
            RequestApi.SetTroopSuming(baby);
        }

        public void SubmitBabyByUuid(string uuid)
        {
            RequestApi.DismemberHero(uuid);
        }
        //宝宝替换模式
        public void SubmitBabyIds(string uuid, List<string> materialUuids)
        {
            RequestApi.QualityUpHeroWithMaterials(uuid, materialUuids);
        }

        /// <summary>
        /// Shows the loading indicator before sending. Every On*Result handler calls StopLoading as
        /// its first step.
        /// </summary>
        public void StartBabyRequest(HeroData baby)
        {
            Loading.Ins.StartLoading();
            RequestApi.QualityUpTroop(baby);
        }

        /// <summary>
        /// The value argument is not read; the request takes no parameters.
        /// </summary>
        public void RequestBabyReset(int value)
        {
            RequestApi.ExtendHeroLimit();
        }

        public void StartBabyTransfer(HeroData baby)
        {
            Loading.Ins.StartLoading();
            RequestApi.StarUpTroop(baby);
        }

        public void StartBabyAction(HeroData baby)
        {
            Loading.Ins.StartLoading();
            RequestApi.ActivateTroop(baby);
        }

        /// <summary>
        /// Applies the team change locally first. The request is sent, under a loading indicator,
        /// only when AddRoleAt returns 0; a non-zero code is returned without contacting the
        /// server.
        /// </summary>
        public int RequestBabyUpgrade(HeroData baby, int teamId, int pos)
        {
            int result = TeamManager.Instance.AddRoleAt(baby, teamId, pos);
            if (result != 0)
            {
                return result;
            }
            Loading.Ins.StartLoading();
            RequestApi.SetTroopTeam(baby, teamId);
            return result;
        }

        /// <summary>
        /// Follows the same pattern with RemoveRole: the local removal must succeed before
        /// AssignTroopTeam is sent.
        /// </summary>
        public int RequestBabyLevel(HeroData baby, int teamId)
        {
            int result = TeamManager.Instance.RemoveRole(baby, teamId);
            if (result != 0)
            {
                return result;
            }
            Loading.Ins.StartLoading();
            RequestApi.AssignTroopTeam(baby, teamId);
            return result;
        }

        /// <summary>
        /// On success, builds a RewardBundle from data["fragments"]: the soul count, one ItemSlot
        /// for each entry of item, and only the first specialSoul entry, resolved through
        /// BabySummonConfig. After applying the bundle it removes the baby whose uuid is in
        /// request.P. It then plays a sound and shows a notice for the first item, the first
        /// special soul and the soul amount, each only when present. Code 1 shows notice HE1; other
        /// failures are only logged.
        /// </summary>
        public void OnSacrificeResult(int code, IDictionary data, ServerRequest request)
        {
            Loading.Ins.StopLoading();
            if (code == 0)
            {
                RewardBundle result = new RewardBundle();
                IDictionary fragments = (IDictionary)data["fragments"];
                result.soul = Convert.ToInt32(fragments["soul"]);
                object obj = fragments["item"];
                IList<object> list = obj as IList<object>;
                for (int i = 0; i < list.Count; i++)
                {
                    IDictionary itemDict = (IDictionary)list[i];
                    int iD = Convert.ToInt32(itemDict["id"]);
                    int qtt = Convert.ToInt32(itemDict["qtt"]);
                    ItemSlot<ItemEntry> slot = new ItemSlot<ItemEntry>();
                    slot.count = qtt;
                    slot.uuID = iD;
                    ItemEntry entry = new ItemEntry();
                    entry.itemRef = ItemCatalog.Instance.GetItem(iD);
                    slot.item_data = entry;
                    result.itemList.Add(slot);
                }
                List<object> specialSouls = fragments["specialSoul"] as List<object>;
                if (specialSouls.Count > 0)
                {
                    IDictionary soulDict = specialSouls[0] as IDictionary;
                    int soulId = Convert.ToInt32(soulDict["id"]);
                    int qtt2 = Convert.ToInt32(soulDict["qtt"]);
                    BabyData ssRef = BabySummonConfig.Ins.a(soulId);
                    ItemSlot<RuneConfig> slot = new ItemSlot<RuneConfig>();
                    slot.count = qtt2;
                    slot.item_data = ssRef.refSoulData;
                    result.itemResourceList.Add(slot);
                }
                ServerSyncHandlers.ApplyBattleResult(result);
                string uuid = request.P;
                RemoveBaby(uuid);
                if (result.itemList.Count > 0)
                {
                    SoundMag.Ins.Play("IMMOLATION1", false, PlayTrackKind.PT_Effect);
                    NoticeMsg.Ins.CallNoticeMsg("献祭成功", "DT68", result.itemList[0].item_data.itemRef.icon_atlas, result.itemList[0].item_data.itemRef.icon_spriteName, result.itemList[0].item_data.itemRef.quality, result.itemList[0].count);
                }
                if (result.itemResourceList.Count > 0)
                {
                    SoundMag.Ins.Play("IMMOLATION1", false, PlayTrackKind.PT_Effect);
                    NoticeMsg.Ins.CallNoticeMsg("献祭成功", "DT68", result.itemResourceList[0].item_data.icon_atlas, result.itemResourceList[0].item_data.icon_spriteName, result.itemResourceList[0].item_data.quality, result.itemResourceList[0].count);
                }
                if (result.soul != 0)
                {
                    SoundMag.Ins.Play("IMMOLATION1", false, PlayTrackKind.PT_Effect);
                    RuneConfig ygRef = ItemCatalog.Instance.GetResource(BackpackManager.Instance.com_soul_id);
                    NoticeMsg.Ins.CallNoticeMsg("献祭成功", "DT68", ygRef.icon_atlas, ygRef.icon_spriteName, ygRef.quality, result.soul);
                }
            }
            else
            {
                Debug.LogError("献祭失败  " + code);
                if (code == 1)
                {
                    NoticeMsg.Ins.CallNoticeMsg1Prefab("HE1", 0);
                }
            }
        }

        /// <summary>
        /// request.P carries the target uuid and the material uuids as "target,mat1_mat2", and a
        /// target of "0" is handled through the player's own hero. For example, "ab,cd_ef" resolves
        /// baby ab through ResolveBaby, swaps the result into the pack, then removes cd and ef. The
        /// success event differs by target, after which BABY_PACK_UPDATE is sent and player info is
        /// refreshed. Failure codes 1 to 5 map to notices HE1 to HE5.
        /// </summary>
        public void OnUpgradeResult(int code, IDictionary data, ServerRequest request)
        {
            Loading.Ins.StopLoading();
            if (code == 0)
            {
                string[] parts = request.P.Split(new char[]
                {
                    ','
                });
                string babyUuid = parts[0];
                if (babyUuid == "0")
                {
                    PlayerManager.Ins.theMe.G();
                }
                else
                {
                    HeroData item = this.FindBaby(babyUuid);
                    HeroData baby = this.ResolveBaby(item);
                    int X_old = baby.K();
                    this.ReplaceRestBaby(item.uuid, baby);
                }
                string uuid = parts[1];
                List<string> list = new List<string>();
                string[] materialUuids = uuid.Split(new char[]
                {
                    '_'
                });
                for (int i = 0; i < materialUuids.Length; i++)
                {
                    this.RemoveBaby(materialUuids[i]);
                }
                if (babyUuid == "0")
                {
                    GameEvents.Dispatch(GameEvents.QUA_UP_ME_SUCC);
                }
                else
                {
                    GameEvents.Dispatch(GameEvents.QUA_UP_GODDESS_SUCC);
                }
                GameEvents.Dispatch(GameEvents.BABY_PACK_UPDATE);
                PlayerInfoManager.Instance.UpdateAll();
            }
            else
            {
                switch (code)
                {
                    case 1:
                        NoticeMsg.Ins.CallNoticeMsg1Prefab("HE1", 0);
                        break;
                    case 2:
                        NoticeMsg.Ins.CallNoticeMsg1Prefab("HE2", 0);
                        break;
                    case 3:
                        NoticeMsg.Ins.CallNoticeMsg1Prefab("HE3", 0);
                        break;
                    case 4:
                        NoticeMsg.Ins.CallNoticeMsg1Prefab("HE4", 0);
                        break;
                    case 5:
                        NoticeMsg.Ins.CallNoticeMsg1Prefab("HE5", 0);
                        break;
                }
            }
        }

        /// <summary>
        /// On success, messages UpQuality_FunObj by name. Codes 1 to 4 map to fixed notice keys;
        /// any other code shows nothing.
        /// </summary>
        public void OnQualityUpResult(int code, IDictionary data, ServerRequest request)
        {
            Loading.Ins.StopLoading();
            if (code == 0)
            {
                UpQuality_FunObj.SendMessage(UpQuality_FunName);
            }
            else if (code == 1)
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT135", 0);
            }
            else if (code == 2)
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT1", 0);
            }
            else if (code == 3)
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT45", 0);
            }
            else if (code == 4)
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT89", 0);
            }
        }

        /// <summary>
        /// Counting the purchase here raises capacity by onceBuyCount and raises the next price by
        /// delta.
        /// </summary>
        public void OnBuyResult(int code, IDictionary data, ServerRequest request)
        {
            Loading.Ins.StopLoading();
            if (code == 0)
            {
                this.thisBuyTimes++;
                GameEvents.Dispatch(GameEvents.BABY_PACK_BUY_SUCC);
            }
            else if (code == 1)
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("HE7", 0);
            }
            else if (code == 2)
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("HE8", 0);
            }
        }

        /// <summary>
        /// Code 3 and any code above 4 show no notice.
        /// </summary>
        public void OnStarUpResult(int code, IDictionary data, ServerRequest request)
        {
            Loading.Ins.StopLoading();
            if (code == 0)
            {
                if (UpStar_Obj != null && UpStar_Fun != string.Empty)
                {
                    UpStar_Obj.SendMessage(UpStar_Fun);
                }
            }
            else if (code == 1)
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT135", 0);
            }
            else if (code == 2)
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT136", 0);
            }
            else if (code == 4)
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT134", 0);
            }
        }

        public void OnExchangeResult(int code, IDictionary data, ServerRequest request)
        {
            Loading.Ins.StopLoading();
            if (code == 0)
            {
                Duihuan_Obj.SendMessage(Duihuan_Fun);
            }
        }

        /// <summary>
        /// Sends two messages when Baby_NeedSpId is set: first with the real id, then with the
        /// needed id.
        /// </summary>
        public void OnBabyResult(int code, IDictionary data, ServerRequest request)
        {
            Loading.Ins.StopLoading();
            if (code == 0)
            {
                BabyObj.SendMessage(BabyFun, Baby_realId);
                if (Baby_NeedSpId != -1)
                {
                    BabyObj.SendMessage(BabyFun, Baby_NeedSpId);
                }
            }
            else if (code == 3)
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT135", 0);
            }
        }

        public void OnBabyLevelResult(int code, IDictionary data, ServerRequest request)
        {
            Loading.Ins.StopLoading();
            if (code == 0)
            {
                BabyObj.SendMessage(BabyFun, Baby_realId);
            }
        }

        public void OnPlaceholderResultA(int code, IDictionary data, ServerRequest request)
        {
        }

        public void OnPlaceholderResultB(int code, IDictionary data, ServerRequest request)
        {
        }

        /// <summary>
        /// Static entry points that forward a server reply to the singleton's matching instance
        /// handler.
        /// </summary>
        public static void HandleSacrificeCallback(int code, IDictionary data, ServerRequest request)
        {
            BabyPackManager.Ins.OnSacrificeResult(code, data, request);
        }

        public static void HandleUpgradeCallback(int code, IDictionary data, ServerRequest request)
        {
            BabyPackManager.Ins.OnUpgradeResult(code, data, request);
        }

        public static void HandleQualityUpCallback(int code, IDictionary data, ServerRequest request)
        {
            BabyPackManager.Ins.OnQualityUpResult(code, data, request);
        }

        public static void HandleBuyCallback(int code, IDictionary data, ServerRequest request)
        {
            BabyPackManager.Ins.OnBuyResult(code, data, request);
        }

        public static void HandleStarUpCallback(int code, IDictionary data, ServerRequest request)
        {
            BabyPackManager.Ins.OnStarUpResult(code, data, request);
        }

        public static void HandleExchangeCallback(int code, IDictionary data, ServerRequest request)
        {
            BabyPackManager.Ins.OnExchangeResult(code, data, request);
        }

        public static void HandleBabyCallback(int code, IDictionary data, ServerRequest request)
        {
            BabyPackManager.Ins.OnBabyResult(code, data, request);
        }

        public static void HandleBabyLevelCallback(int code, IDictionary data, ServerRequest request)
        {
            BabyPackManager.Ins.OnBabyLevelResult(code, data, request);
        }

        public static void HandleNoOpCallbackA(int code, IDictionary data, ServerRequest request)
        {
            BabyPackManager.Ins.OnPlaceholderResultA(code, data, request);
        }

        public static void HandleNoOpCallbackB(int code, IDictionary data, ServerRequest request)
        {
            BabyPackManager.Ins.OnPlaceholderResultB(code, data, request);
        }


        /// <summary>
        /// realID 0 always resolves to the player's own hero. Otherwise it returns the first baby
        /// in list_baby_SB with that prop.real_id, or null.
        /// </summary>
        public HeroData FindBabyByRealId(int realID)
        {
            if (realID == 0)
            {
                return PlayerManager.Ins.theMe;
            }
            int cnt = list_baby_SB.Count;
            for (int i = 0; i < cnt; i++)
            {
                HeroData baby = list_baby_SB[i];
                if (baby.prop.real_id == realID)
                {
                    return baby;
                }
            }
            return null;
        }

        /// <summary>
        /// Performs the same lookup and also writes the list index through idx. idx is left
        /// unchanged for the player and for a miss.
        /// </summary>
        public HeroData FindBabyWithIndex(int realID, ref int idx)
        {
            if (realID == 0)
            {
                return PlayerManager.Ins.theMe;
            }
            int cnt = this.list_baby_SB.Count;
            for (int i = 0; i < cnt; i++)
            {
                HeroData go_gridInfo = this.list_baby_SB[i];
                if (go_gridInfo.prop.real_id == realID)
                {
                    idx = i;
                    return go_gridInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// For each server entry, updates the baby with that realId in place, or creates one and
        /// appends it, logging when creation returns null. realId 0 updates the player's hero.
        /// RefreshAllBabies runs last so that new entries get the counter and the equipment too.
        /// </summary>
        public void LoadBabyData(object data)
        {
            List<object> obj_list = data as List<object>;

            int cnt = obj_list.Count;
            for (int i = 0; i < cnt; i++)
            {
                IDictionary item = obj_list[i] as IDictionary;
                int realID = Convert.ToInt32(item["realId"]);

                int idx = 0;
                HeroData baby = this.FindBabyWithIndex(realID, ref idx);
                if (null != baby)
                {
                    HeroData go_newInfo = ServerSyncHandlers.UpdatePetFromData(item, baby);
                }
                else
                {
                    HeroData go_newInfo = ServerSyncHandlers.CreatePetFromData(item);
                    if (null != go_newInfo)
                    {
                        list_baby_SB.Add(go_newInfo);
                    }
                    else
                    {
                        Debug.LogError("宝宝模块初始化错误： " + realID);
                    }
                }

            }
            this.RefreshAllBabies(null);
        }

        /// <summary>
        /// Reads self_troop first: self_blood_add becomes an integer divided by 100, e.g. 150 gives
        /// 1.5. Then, for each troop entry, it sets yz_blood on the called baby with that realid,
        /// using the player for 0. Unmatched ids are logged and skipped, and baby_yz_blood_init is
        /// set even if some entries were missed.
        /// </summary>
        public void LoadTroopBlood(object data)
        {
            IDictionary dict = data as IDictionary;
            object self_troop = dict["self_troop"];
            IDictionary dict2 = self_troop as IDictionary;
            // Convert.ToInt32 rounds any fractional input before the float division.
            float self_blood_add = Convert.ToInt32(dict2["self_blood_add"]);
            yz_blood_beilv = (self_blood_add) / 100;

            object list_troop = dict2["troop"];
            List<object> troop_list = list_troop as List<object>;
            int cnt = troop_list.Count;
            for (int i = 0; i < cnt; i++)
            {
                IDictionary troop_dict = troop_list[i] as IDictionary;

                int realID = Convert.ToInt32(troop_dict["realid"]);
                int YZ_blood = Convert.ToInt32(troop_dict["hp"]);
                HeroData baby_troop = FindCalledBaby(realID);
                if (null != baby_troop)
                {
                    if (YZ_blood == -1)
                    {//实时计算
                        baby_troop.yz_blood = -1;
                    }
                    else
                    {
                        baby_troop.yz_blood = YZ_blood;
                    }

                }
                else
                {
                    Debug.LogError("服务器发送的realid查询不到该宝宝");
                }
            }
            baby_yz_blood_init = true;
        }

        /// <summary>
        /// Matches on the value of e() rather than prop.real_id, and returns only babies with
        /// is_call set.
        /// </summary>
        HeroData FindCalledBaby(int realID)
        {
            if (realID == 0)
            {
                return PlayerManager.Ins.theMe;
            }
            int len = list_baby_SB.Count;
            for (int i = 0; i < len; i++)
            {
                if (realID == list_baby_SB[i].e())
                {
                    if (list_baby_SB[i].is_call)
                    {
                        return list_baby_SB[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Applies the ratio as a percentage of prop.life and truncates the result, e.g. life 1000
        /// with ratio 1.5 gives 1000 * 0.015 = 15.
        /// </summary>
        public int CalcYzBloodLimit(HeroData baby)
        {
            return (int)(baby.prop.life * (yz_blood_beilv / 100f));
        }

        /// <summary>
        /// Alias for Ins.
        /// </summary>
        public static BabyPackManager Instance { get { return Ins; } }
    }
}
