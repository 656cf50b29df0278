/*
 * Holds one hero's runtime state and recomputes its stats: config props, level and experience,
 * skills, per-slot equipment, shared artifacts and destiny bonuses. Most changes lead to
 * calcFightingValue. It first rebuilds prop from the config at the current quality and level, then
 * adds artifact bonuses and per-slot equipment bonuses. It then rebuilds the destiny states
 * against the present team plus list_XHB, and finally derives the fighting score. The global alias
 * Baby refers to this type across the project.
 */
global using Baby = App.Babies.HeroData;

using System;
using System.Collections;
using System.Collections.Generic;
using AiOrders;
using App.GameFlags;
using App.Inventory;
using App.ServerConfig;
using Attributes;
using Equipment;
using Game.Core;

namespace App.Babies
{
    /// 英雄数据(主角/宝宝/女神/怪物): 配置属性, 等级经验, 技能, 装备, 宿命
    public class HeroData
    {
        /// <summary>
        /// While prop is null, full_PropMgr and calcFightingValue do nothing, and e() cannot
        /// produce an id for a hero that is not the main role.
        /// </summary>
        public HeroData2 prop;
        public JobKind job;
        public string uuid = string.Empty;
        public string nickName = string.Empty;
        public string extra = string.Empty;
        public int lvl = 1;
        public int exp;
        public int star;
        public int qualityLvl;
        public int soul;
        public int bornTime;
        public int yz_blood = -1;
        public int sm_refCount;
        public bool is_call;
        public bool isCaptain;
        public bool is_world_palyer;
        public BabyStatus State = BabyStatus.baby_rest;

        public List<SkillData> list_skill = new List<SkillData>();
        // 角色自身装备(衣服/武器...)
        public List<EquipUpgradeInfo> list_equip = new List<EquipUpgradeInfo>(new EquipUpgradeInfo[System.Enum.GetValues(typeof(QualityConfig.EquipPos)).Length]);   // 下标为装备位 (EquipPos)
        // 队伍共用的神器
        public List<EquipData> list_equips = new List<EquipData>();
        // 宿命
        public List<DestinyState> SMList = new List<DestinyState>();
        // 战斗力
        public int fighting;

        public string NickName
        {
            get { return nickName; }
            set { nickName = value; }
        }

        // 阵容/部队里的id: 主角为0, 其它为real_id
        public int e()
        {
            if (this is MainRole)
            {
                return 0;
            }
            return prop.real_id;
        }

        public object GetUID()
        {
            return e();
        }

        /// 上阵名(troop.setSuming, 阵容名单以;连接): 部队id
        public string A()
        {
            return e().ToString();
        }

        /// 套用神器并重算属性
        public void A(List<EquipData> equips)
        {
            SetEquips(equips);
            calcFightingValue(equips);
        }

        public void OperateEquip(List<EquipData> equips)
        {
            A(equips);
        }

        /// <summary>
        /// Stores the caller's list reference, so later changes to that list are seen here.
        /// </summary>
        public void SetEquips(List<EquipData> equips)
        {
            list_equips = equips;
        }

        /// 属性/装备变化后刷新
        public void d()
        {
            // Replaces this hero's artifacts with HeraldryEquipManager's current list and
            // recomputes stats. A MainRole then also refreshes its fight value.
            A(HeraldryEquipManager.Instance.list_equips);
            if (this is MainRole)
            {
                ((MainRole)this).RefreshFightValue();
            }
        }

        /// 全部休息时清掉队长标记, 之后由队伍(Gg.a)重新标记
        public void D()
        {
            isCaptain = false;
        }

        /// 离开小伙伴位后重算
        public void E()
        {
            calcFightingValue(list_equips);
        }

        /// 用自己的神器重算属性
        public void f()
        {
            calcFightingValue(list_equips);
        }

        /// 从服务器数据创建后重算属性
        public void j()
        {
            calcFightingValue(list_equips);
        }

        /// 按当前等级重建配置属性
        public void full_PropMgr()
        {
            if (prop != null)
            {
                // prop is passed by ref, so RefreshUnitStats may replace the instance as well as
                // its values.
                ServerSyncHandlers.RefreshUnitStats(ref prop, qualityLvl, lvl);
            }
        }

        /// 重算属性(等级+装备+神器)和战斗力
        public void calcFightingValue(List<EquipData> equips)
        {
            if (prop == null)
            {
                return;
            }
            // The base rebuild must come first; every AddProp below adds on top of the freshly
            // rebuilt values.
            full_PropMgr();
            if (equips != null)
            {
                foreach (PropertyEntry pe in HeraldryEquipManager.Instance.getBaseProps_4array(equips))
                {
                    AddProp(pe.prop_id, pe.prop_value);
                }
            }
            // Per-slot equipment from list_equip is applied even when the equips argument is null.
            foreach (EquipUpgradeInfo info in list_equip)
            {
                if (info != null && info.data != null)
                {
                    foreach (PropertyChange pc in info.GetCurrentProps())
                    {
                        AddProp(pc.prop_type, pc.cur_value);
                    }
                }
            }
            RefreshDestiny();
            // Example: attack 100, skill attack 50, defenses 30 and 20, life 2000 give
            // 100+50+30+20+200 = 400. Any fraction is truncated by the int cast.
            fighting = (int)(prop.normalAttack + prop.skillAttack + prop.phyDefense + prop.magicDefense + prop.life / 10f);
        }

        /// <summary>
        /// Any property type without a case here is ignored without error.
        /// </summary>
        void AddProp(RoleProperty type, float v)
        {
            switch (type)
            {
                case RoleProperty.rpHealth: prop.life += v; break;
                case RoleProperty.rpHealthRecv: prop.lifeRec += v; break;
                case RoleProperty.rpWalkSpeed: prop.moveSpeed += v; break;
                case RoleProperty.rpDefenseSpPre: prop.phyDefense_strike += v; break;
                case RoleProperty.rpMagicDefenseSpPre: prop.magicDefense_strike += v; break;
                case RoleProperty.rpAttack: prop.normalAttack += v; break;
                case RoleProperty.rpAttackCDTime: prop.attackSpeed += v; break;
                case RoleProperty.rpAttackDblPre: prop.critProb += v; break;
                case RoleProperty.rpAttackDblHitPre: prop.critValue += v; break;
                case RoleProperty.rpDefense: prop.phyDefense += v; break;
                case RoleProperty.rpMagicDefense: prop.magicDefense += v; break;
                case RoleProperty.rpDodgePre: prop.dodgeProb += v; break;
                case RoleProperty.rpHealthStealPre: prop.lifeGet += v; break;
                case RoleProperty.rpShield: prop.shield += v; break;
                case RoleProperty.rpAttackView: prop.attackRange += v; break;
                case RoleProperty.epe_strength: prop.fStrength += v; break;
                case RoleProperty.epe_agile: prop.fAgile += v; break;
                case RoleProperty.epe_wit: prop.fWit += v; break;
                case RoleProperty.eps_Stamina: prop.fStamina += v; break;
                case RoleProperty.rpRealDefensePre: prop.realDefense += v; break;
                case RoleProperty.rpSkillCDReducePre: prop.CDReduce += v; break;
                case RoleProperty.rpMagicAttack: prop.skillAttack += v; break;
                case RoleProperty.rpMagicShield: prop.MagicShield += v; break;
                case RoleProperty.rpDamageReduce: prop.damage_reduction += v; break;
                case RoleProperty.rpTenacity: prop.teancity += v; break;
            }
        }

        /// 宿命: 条件里的英雄(real_id, 品质)都在阵容或小伙伴中时激活
        void RefreshDestiny()
        {
            // Clearing first keeps repeated calls from adding duplicates. World players end with
            // an empty list.
            SMList.Clear();
            if (is_world_palyer)
            {
                return;
            }
            RoleDestinyConfig cfg = DestinyManager.Instance.GetRoleDestiny(prop.real_id);
            if (cfg == null)
            {
                return;
            }
            // The pool is the present team roles plus list_XHB; the match predicate tolerates null
            // entries.
            List<HeroData> mates = new List<HeroData>(TeamManager.Instance.GetPresentRoles());
            mates.AddRange(DestinyManager.Instance.list_XHB);
            foreach (int id in cfg.list_id)
            {
                DestinyConfig dc = DestinyManager.Instance.FindDestinyConfig(id);
                if (dc == null)
                {
                    continue;
                }
                DestinyState st = new DestinyState();
                st.refData = dc;
                st.SMprop.prop_id = (RoleProperty)dc.prop_id;
                // The config's baseValue is truncated to an int.
                st.SMprop.prop_value = (int)dc.baseValue;
                st.is_active = true;
                // A destiny stays active only if every condition finds a mate with the same
                // real_id and at least the required quality; any single miss turns it off. A
                // destiny with no conditions stays active.
                foreach (DestinyCondition c in dc.list_condition)
                {
                    if (!mates.Exists(h => h != null && h.prop != null && h.prop.real_id == c.real_id && h.prop.quality >= c.quality))
                    {
                        st.is_active = false;
                    }
                }
                SMList.Add(st);
            }
        }

        /// <summary>
        /// This and the next three getters all return the cached fighting value, which is only as
        /// current as the last calcFightingValue call.
        /// </summary>
        public int getFightValue()
        {
            return fighting;
        }

        public int GetCombatValue()
        {
            return fighting;
        }

        public int i()
        {
            return fighting;
        }

        public int K()
        {
            return fighting;
        }

        // 金币上限未在本版本配置中
        public void updateCoinMax()
        {
        }

        /// <summary>
        /// Virtual so subclasses can extend level-up handling; the base version only recomputes
        /// stats.
        /// </summary>
        protected virtual void OnLevelUp(int _lvl)
        {
            calcFightingValue(list_equips);
        }

        public void lvlUp(int _lvl)
        {
            // lvl is set before OnLevelUp so the recompute uses the new level.
            lvl = _lvl;
            OnLevelUp(lvl);
        }

        /// 加经验并升级; 宝宝不超过主角等级
        public int addExp(int add)
        {
            // The main role is capped at max_role_lvl. Other heroes are capped at the main role's
            // current level when theMe exists.
            int maxLvl = RoleConfigStore.Instance.max_role_lvl;
            if (!(this is MainRole) && PlayerManager.Ins.theMe != null)
            {
                maxLvl = PlayerManager.Ins.theMe.lvl;
            }
            exp += add;
            int newLvl = lvl;
            int need = RoleConfigStore.Instance.GetLevelExp(newLvl);
            // Example: lvl 5 with 0 exp gains 250, need(5)=100, need(6)=120. Exp goes 250→150 at
            // lvl 6, then 150→30 at lvl 7, and the loop stops when need(7) exceeds 30. The loop
            // also stops at the cap or when a level's need is 0 or less. Exp beyond the cap keeps
            // building up.
            while (newLvl < maxLvl && need > 0 && exp >= need)
            {
                exp -= need;
                newLvl++;
                need = RoleConfigStore.Instance.GetLevelExp(newLvl);
            }
            // Stats are recomputed only when the level actually changed.
            if (newLvl != lvl)
            {
                lvlUp(newLvl);
            }
            return 0;
        }

        public void SetSkill(int idx, int skillId, int baseId, int quality, int level)
        {
            // Pads with null slots so that idx becomes a valid index; any skill already in that
            // slot is replaced.
            while (list_skill.Count <= idx)
            {
                list_skill.Add(null);
            }
            list_skill[idx] = ServerSyncHandlers.CreateSkillById(skillId, quality, level);
        }

        public void SetSkillIds(List<int> ids)
        {
            // Uses the config quality and the current level.
            ServerSyncHandlers.AddSkillsByIds(this, prop.quality, lvl, ids);
        }

        /// 技能变化后重算
        public void RefreshSkills()
        {
            calcFightingValue(list_equips);
        }

        /// 技能: {"槽位(从1开始)": {"id","level","qlt"}}
        public void parseSkill(IDictionary data)
        {
            // Null data leaves the skills unchanged and skips the recompute.
            if (data == null)
            {
                return;
            }
            foreach (DictionaryEntry de in data)
            {
                IDictionary entry = de.Value as IDictionary;
                int id = Convert.ToInt32(entry["id"]);
                if (id != 0)
                {
                    // Slot keys are 1-based, so key "1" fills index 0. Entries with id 0 are
                    // skipped and that slot keeps its previous skill.
                    SetSkill(Convert.ToInt32(de.Key) - 1, id, id, Convert.ToInt32(entry["qlt"]), Convert.ToInt32(entry["level"]));
                }
            }
            RefreshSkills();
        }

        public void LoadSkills(IDictionary data)
        {
            parseSkill(data);
        }

        public SkillData GetSkill(int id)
        {
            // Returns the first match or null; GetSkillSlot returns -1 when no skill matches.
            return list_skill.Find(s => s != null && s.ID == id);
        }

        public int GetSkillSlot(int id)
        {
            return list_skill.FindIndex(s => s != null && s.ID == id);
        }

        public EquipUpgradeInfo getEquipByType(QualityConfig.EquipPos pos)
        {
            return list_equip.Find(x => x != null && x.data != null && x.data.pos == pos);
        }

        /// 按装备id放到它的装备位
        public void SetEquip(int id, int level)
        {
            EquipUpgradeInfo info = ServerSyncHandlers.CreateEquip(id, level);
            if (info == null)
            {
                return;
            }
            // The slot comes from the created equipment's pos and overwrites whatever was there.
            // Stats are not recomputed here.
            list_equip[(int)info.data.pos] = info;
        }

        public void lvlUpEquip(int id, int level)
        {
            SetEquip(id, level);
        }

        /// 升阶的规则; null为已到最高品阶
        UpgradeRule NextRule()
        {
            // The rule for the current step points to the next step through GetUpgradeTarget.
            UpgradeRule rule = UpgradeRuleManager.Instance.GetRuleForItem(this);
            return rule == null ? null : rule.GetUpgradeTarget();
        }

        public bool GetQualityState()
        {
            // True means there is no next step, i.e. the highest quality has been reached.
            return NextRule() == null;
        }

        public int GetSelfTitle()
        {
            UpgradeRule rule = UpgradeRuleManager.Instance.GetRuleForItem(this);
            return rule == null ? 0 : rule.lvl_need;
        }

        public List<item_up_need> GetNeedItems()
        {
            List<item_up_need> list = new List<item_up_need>();
            UpgradeRule rule = UpgradeRuleManager.Instance.GetRuleForItem(this);
            if (rule == null)
            {
                return list;
            }
            // The coin cost is added first as an entry with itemID 1, followed by the rule's
            // resources. With no rule the list is empty.
            if (rule.coin_need > 0)
            {
                item_up_need coin = new item_up_need();
                coin.itemID = 1;
                coin.itemCount = rule.coin_need;
                list.Add(coin);
            }
            if (rule.list_res != null)
            {
                list.AddRange(rule.list_res);
            }
            return list;
        }

        public int GetNeedSoulNumToUp()
        {
            SoulConfig cfg = ConfigHub.Ins.a(8) as SoulConfig;
            // A missing config or a missing entry for the current star gives 0.
            SoulStarEntry entry = cfg == null ? null : cfg.FindByStar(star);
            return entry == null ? 0 : entry.upgrade;
        }

        public bool IsStarUpToMax()
        {
            SoulConfig cfg = ConfigHub.Ins.a(8) as SoulConfig;
            // A missing config counts as already at maximum.
            return cfg == null || star >= cfg.max;
        }

        /// 该英雄对应的魂(酒馆配置)
        public RuneConfig R()
        {
            // Linear scan: the first summon entry whose role has this hero's real_id supplies the
            // soul resource. Returns null if none matches.
            foreach (Battle.BabyData b in BabySummonConfig.Ins.list_baby)
            {
                HeroData2 role = RoleConfigStore.Instance.GetRole(b.id);
                if (role != null && role.real_id == prop.real_id)
                {
                    return ItemCatalog.Instance.GetResource(b.soul_id);
                }
            }
            return null;
        }
    }
}
