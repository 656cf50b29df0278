/*
 * Receives server push messages, each a dictionary whose "t" key names a payload type and whose
 * "i" key holds the payload, and applies them to the client's singleton managers. RegisterHandlers
 * fills the static dic_sysc_handle table. ApplySyncMessages and ApplySyncMessagesSkipEmpty look up
 * each type through FindHandler, and the handlers then write into PlayerManager, BackpackManager,
 * BabyPackManager and similar singletons. A second group of static factories builds HeroData,
 * skills, buffs, equipment, mails and battle rewards from role config and decoded server
 * dictionaries. Resource pushes that arrive before the player object exists are parked in
 * bak_item_res until FlushPendingItemResources replays them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Callbacks;
using Battle;
using App.GameFlags;
using App.Inventory;
using App.ServerConfig;
using AiOrders;
using Attributes;
using App.Babies;
using BattleModel;
using Game.Core;
using ChatService = App.GameFlags.ChatService;

namespace Equipment
{
    /// <summary>
    /// Holds only static state and static methods, except BuildItemRecord, which needs an instance
    /// to be called.
    /// </summary>
    public class ServerSyncHandlers
    {
        /// <summary>
        /// Maps each push type string to the delegate that applies its payload. It is filled only
        /// by RegisterHandlers and read only through FindHandler, so every key must be unique.
        /// </summary>
        public static Dictionary<string, ObjectHandler> dic_sysc_handle = new Dictionary<string, ObjectHandler>();
        //系统推送相应关系
        public static object bak_item_res = null;


        /// <summary>
        /// Must run exactly once before any sync list is applied, because Dictionary.Add throws
        /// ArgumentException on a key that is already present. Delegates built from
        /// X.Instance.Method bind to whichever singleton instance exists at this moment, so those
        /// singletons must be reachable when registration runs.
        /// </summary>
        public static void RegisterHandlers()
        {
            // Each key matches the "t" value of a pushed message, and the delegate receives that
            // message's "i" payload unchanged as an object.
            dic_sysc_handle.Add("info", new ObjectHandler(ApplyLoginData));
            dic_sysc_handle.Add("hero", new ObjectHandler(ApplyPetPackUpdate));
            dic_sysc_handle.Add("dailyLog", new ObjectHandler(ApplyRoleInfo));
            dic_sysc_handle.Add("hallow", new ObjectHandler(ApplyPlayerSync));
            dic_sysc_handle.Add("configs", new ObjectHandler(ApplyWorldTime));
            dic_sysc_handle.Add("specialSoul", new ObjectHandler(ApplyRuneSync));
            dic_sysc_handle.Add("spirit", new ObjectHandler(ApplySpecialSoul));
            dic_sysc_handle.Add("daily", new ObjectHandler(ApplyDailyUpdate));
            dic_sysc_handle.Add("mainline", new ObjectHandler(ApplyMainlineUpdate));
            dic_sysc_handle.Add("ore", new ObjectHandler(ApplyRuneRange));
            dic_sysc_handle.Add("scroll", new ObjectHandler(ApplyRuneRangeLoop));
            dic_sysc_handle.Add("essence", new ObjectHandler(ApplyEssenceUpdate));
            dic_sysc_handle.Add("resource", new ObjectHandler(ApplyResourceUpdate));
            dic_sysc_handle.Add("item", new ObjectHandler(ApplyItemInventoryUpdate));
            dic_sysc_handle.Add("br", new ObjectHandler(ApplyStoreUpdate));
            dic_sysc_handle.Add("rc", new ObjectHandler(ApplyRechargeItemUpdate));
            dic_sysc_handle.Add("mail", new ObjectHandler(ApplyMailRewardUpdate));
            dic_sysc_handle.Add("mailRwd", new ObjectHandler(ApplyMailListUpdate));
            dic_sysc_handle.Add("friendInvite", new ObjectHandler(ApplyFriendInvite));
            dic_sysc_handle.Add("friendAdd", new ObjectHandler(ApplyFriendAdd));
            dic_sysc_handle.Add("friendDelete", new ObjectHandler(ApplyFriendDelete));
            dic_sysc_handle.Add("friendSta", new ObjectHandler(ApplyFriendStatus));
            dic_sysc_handle.Add("login", new ObjectHandler(ApplyLoginStatus));
            dic_sysc_handle.Add("recharge", new ObjectHandler(ApplyRechargeUpdate));
            dic_sysc_handle.Add("arenaRank", new ObjectHandler(ApplyArenaRankUpdate));
            dic_sysc_handle.Add("bfRank", new ObjectHandler(ApplyBattleFieldRank));
            dic_sysc_handle.Add("syncStr", new ObjectHandler(ApplySyncStr));
            dic_sysc_handle.Add("troop", new ObjectHandler(ApplyTroopUpdate));
            // From here on, most keys bind straight to methods on manager singletons instead of to
            // the static Apply methods in this class.
            dic_sysc_handle.Add("troopStatus", new ObjectHandler(TeamManager.Instance.LoadFromData));
            dic_sysc_handle.Add("refreshEpic", new ObjectHandler(LevelManager.Instance.ApplyRefreshEpic));
            dic_sysc_handle.Add("mapLastPos", new ObjectHandler(LevelManager.Instance.ApplyMapLastPos));
            dic_sysc_handle.Add("freeTicket", new ObjectHandler(FreeTicketManager.Instance.ApplyFreeTicket));
            dic_sysc_handle.Add("yk", new ObjectHandler(ChatService.Instance.ApplyMonthCard));
            dic_sysc_handle.Add("rechargeItem", new ObjectHandler(ApplyRechargeItem));
            dic_sysc_handle.Add("myArenaRank", new ObjectHandler(ArenaCallbacks.Instance.ApplyMyArenaRank));
            dic_sysc_handle.Add("playerUnion", new ObjectHandler(UnionManager.Instance.ApplyBossInfo));
            dic_sysc_handle.Add("union", new ObjectHandler(UnionManager.Instance.ApplyUnionInfo));
            dic_sysc_handle.Add("worldUnion", new ObjectHandler(UnionManager.Instance.ApplyJoinList));
            dic_sysc_handle.Add("store", new ObjectHandler(ChatService.Instance.ApplyStore));
            dic_sysc_handle.Add("trial", new ObjectHandler(TrialManager.Instance.ApplyTrial));
            dic_sysc_handle.Add("expeditionInfo", new ObjectHandler(YuanzhenManager.Instance.ParseSyzInfo));
            dic_sysc_handle.Add("expeditionProg", new ObjectHandler(YuanzhenManager.Instance.ParseProgressList));
            dic_sysc_handle.Add("expeditionSelf", new ObjectHandler(BabyPackManager.Instance.LoadTroopBlood));
        }

        /// <summary>
        /// Returns null for an unregistered key instead of throwing, because TryGetValue leaves the
        /// out value at its default. Callers check for null and log. A null key still makes
        /// TryGetValue throw ArgumentNullException.
        /// </summary>
        public static ObjectHandler FindHandler(string key)
        {
            ObjectHandler handler = null;
            dic_sysc_handle.TryGetValue(key, out handler);
            return handler;
        }

        /// <summary>
        /// Builds a player-side unit from the role config. It returns null and logs when roleId has
        /// no config. The stats come from ApplyLevelStats, and the unit starts with an empty
        /// equipment list rather than null.
        /// </summary>
        public static HeroData CreateUnit(int roleId, int qualityLvl, int level, int star)
        {
            var config = RoleConfigStore.Instance.GetRole(roleId);
            if (config == null)
            {
                Debug.LogError("创建生物错误id： " + roleId);
                return null;
            }
            // prop is passed by ref because ApplyLevelStats reassigns it to the config store's
            // entry for prop.ID before it writes the scaled stats.
            HeroData2 prop = config;
            ApplyLevelStats(ref prop, qualityLvl, level);
            HeroData unit = new HeroData();
            unit.prop = prop;
            unit.lvl = level;
            unit.nickName = prop.Name;
            unit.qualityLvl = qualityLvl;
            unit.star = star;
            // Uses an empty list here, whereas the monster and pet factories below pass null to
            // SetEquips.
            unit.SetEquips(new List<EquipData>());
            return unit;
        }

        /// <summary>
        /// Fixes star at 1. Callers that need the real star count, such as CreatePetFromData and
        /// ApplyQualityLevel, overwrite it afterwards.
        /// </summary>
        public static HeroData CreateUnit(int roleId, int qualityLvl, int level)
        {
            int star = 1;
            return CreateUnit(roleId, qualityLvl, level, star);
        }

        /// <summary>
        /// Runs the same steps as the four-argument CreateUnit: config lookup, level scaling, then
        /// field setup. ParseWorldPlayer uses it for other players' characters.
        /// </summary>
        public static HeroData CreateUnitFromConfig(int roleId, int qualityLvl, int level, int star)
        {
            var config = RoleConfigStore.Instance.GetRole(roleId);
            if (config == null)
            {
                Debug.LogError("创建生物错误id： " + roleId);
                return null;
            }
            HeroData2 prop = config;
            ApplyLevelStats(ref prop, qualityLvl, level);
            HeroData unit = new HeroData();
            unit.prop = prop;
            unit.lvl = level;
            unit.nickName = prop.Name;
            unit.qualityLvl = qualityLvl;
            unit.star = star;
            unit.SetEquips(new List<EquipData>());
            return unit;
        }

        /// <summary>
        /// Looks the role up with FindRole(roleId, quality) rather than GetRole. However,
        /// ApplyLevelStats then reloads the config by prop.ID, so the final stats come from that
        /// entry and level alone. It logs the resulting attack, physical defense, life and magic
        /// defense for each monster it creates.
        /// </summary>
        public static HeroData CreateMonster(int roleId, int quality, int level)
        {
            HeroData2 config = RoleConfigStore.Instance.FindRole(roleId, quality);
            if (config == null)
            {
                Debug.LogError("创建怪物错误" + roleId);
                return null;
            }
            HeroData2 prop = config;
            ApplyLevelStats(ref prop, quality, level);
            HeroData monster = new HeroData();
            monster.prop = prop;
            monster.lvl = level;
            monster.nickName = prop.Name;
            // Monsters get null equipment rather than an empty list, so code that reads a
            // monster's equips must allow for null.
            monster.SetEquips(null);
            Debug.Log("创建怪物名： " + monster.prop.Name + " 攻击： " + monster.prop.normalAttack + " 防御： " + monster.prop.phyDefense + " 生命: " + monster.prop.life + " 魔防" + monster.prop.magicDefense);
            return monster;
        }

        /// <summary>
        /// Each entry carries "id", "level" and "qlt". The list position becomes the skill slot, so
        /// an entry with id 0 leaves its slot untouched instead of shifting later skills forward.
        /// For example, [{id:0,...},{id:12,...}] writes only slot 1. RefreshSkills runs once, after
        /// all slots are set. A null list throws NullReferenceException at skills.Count, so callers
        /// must pass a real list.
        /// </summary>
        public static void ApplySkillList(HeroData unit, IList<object> skills)
        {
            for (int count = skills.Count, index = 0; index < count; index++)
            {
                IDictionary entry = (IDictionary)skills[index];
                int skillId = Convert.ToInt32(entry["id"]);
                int level = Convert.ToInt32(entry["level"]);
                int quality = Convert.ToInt32(entry["qlt"]);
                if (skillId == 0)
                {
                    continue;
                }
                unit.SetSkill(index, skillId, skillId, quality, level);
            }

            unit.RefreshSkills();
        }
        /// <summary>
        /// Builds a unit from an enemy config entry, using quality 1 for stats and
        /// EnemyConfig.Level for both stats and skill level. Returns null and logs when the role or
        /// its AI config is missing.
        /// </summary>
        public static HeroData CreatePetFromRole(EnemyConfig config)
        {
            var roleConfig = RoleConfigStore.Instance.GetRole(config.role_id);
            if (roleConfig == null)
            {
                Debug.LogError("创建生物错误id： " + config.role_id);
                return null;
            }
            HeroData2 prop = roleConfig;
            ApplyLevelStats(ref prop, 1, config.Level);
            HeroData pet = new HeroData();
            pet.prop = prop;
            pet.lvl = config.Level;
            pet.nickName = prop.Name;
            pet.SetEquips(null);
            RoleAiConfig aiConfig = ConfigManager.Instance.GetRoleAiConfig(config.role_id);
            if (aiConfig == null)
            {
                Debug.LogError("该宝宝没技能配置 " + config.role_id);
                return null;
            }
            // skill_id1 to skill_id4 map to slots 0 to 3, each at fixed quality 3 and the enemy's
            // level. A zero id leaves its slot empty.
            if (aiConfig.skill_id1 != 0)
            {
                pet.SetSkill(0, aiConfig.skill_id1, aiConfig.skill_id1, 3, config.Level);
            }
            if (aiConfig.skill_id2 != 0)
            {
                pet.SetSkill(1, aiConfig.skill_id2, aiConfig.skill_id2, 3, config.Level);
            }
            if (aiConfig.skill_id3 != 0)
            {
                pet.SetSkill(2, aiConfig.skill_id3, aiConfig.skill_id3, 3, config.Level);
            }
            if (aiConfig.skill_id4 != 0)
            {
                pet.SetSkill(3, aiConfig.skill_id4, aiConfig.skill_id4, 3, config.Level);
            }
            return pet;
        }

        /// <summary>
        /// Applies a tier bonus on top of already computed stats. Calling it twice stacks the
        /// bonus. When the tier has no config, it logs and leaves the unit unchanged.
        /// </summary>
        public static void ApplyMonsterTypeBonus(HeroData unit, MonsterTier tier)
        {
            UnitTypeConfig typeConfig = ConfigManager.Instance.GetUnitConfig(tier);
            if (typeConfig == null)
            {
                Debug.LogError("创建怪物类型属性配置文件错误 ");
                return;
            }
            unit.prop.life *= typeConfig.lifeParam;
            // The attack bonus grows with both level and quality. For example, attackParam 2 at
            // lvl 10 and quality 3 adds 2*10*3 = 60.
            unit.prop.normalAttack += typeConfig.attackParam * unit.lvl * unit.prop.quality;
            // Both operands are truncated to int before they are added, so a moveSpeed of 3.7 plus
            // a moveSpeedParam of 1.5 gives 3 + 1 = 4.
            int moveSpeed = (int)unit.prop.moveSpeed + (int)typeConfig.moveSpeedParam;
            unit.prop.moveSpeed = moveSpeed;
            float attackSpeed = unit.prop.attackSpeed;
            attackSpeed *= typeConfig.attSpeedParam;
            unit.prop.attackSpeed = attackSpeed;
            unit.prop.ai_level += typeConfig.aiParam;
        }

        /// <summary>
        /// Unlike CreateMonster, this never calls ApplyLevelStats, so the unit keeps the config's
        /// stats as they stand, and level only sets lvl. Skills come from GetMonsterSkillIds when
        /// that returns a list. Returns null and logs when the role is unknown.
        /// </summary>
        public static HeroData CreateMonsterWithSkills(int roleId, int quality, int level)
        {
            HeroData2 config = RoleConfigStore.Instance.GetRole(roleId);
            if (config == null)
            {
                Debug.LogError("创建怪物失败ID：　" + roleId);
                return null;
            }
            HeroData2 prop = config;
            HeroData monster = new HeroData();
            monster.prop = prop;
            monster.lvl = level;
            monster.nickName = prop.Name;
            monster.SetEquips(null);
            List<int> skillIds = ConfigManager.Instance.GetMonsterSkillIds(roleId);
            if (skillIds != null)
            {
                monster.SetSkillIds(skillIds);
            }
            return monster;
        }

        /// <summary>
        /// Replaces prop with the config entry for prop.ID and then writes every attribute and
        /// combat stat as base value plus per-level growth times level. The config lookup must
        /// succeed for prop.ID, or the first base read throws. Every stat written here comes from
        /// that config entry and level.
        /// </summary>
        public static void ApplyLevelStats(ref HeroData2 prop, int quality, int level)
        {
            float stamina = prop.fStamina;
            float strength = prop.fStrength;
            float agile = prop.fAgile;
            float wit = prop.fWit;
            var baseProp = RoleConfigStore.Instance.GetRole((int)prop.ID);
            prop = baseProp;
            int lvl = level;
            // Attributes are computed in float. For example, fStamina 10 with staminaAdd 1.5 at
            // level 4 gives 16.
            prop.fStamina = baseProp.fStamina + baseProp.staminaAdd * (float)lvl;
            prop.fStrength = baseProp.fStrength + baseProp.strengthAdd * (float)lvl;
            prop.fAgile = baseProp.fAgile + baseProp.agileAdd * (float)lvl;
            prop.fWit = baseProp.fWit + baseProp.witAdd * (float)lvl;
            prop.normalAttack = baseProp.base_normalAttack + baseProp.lvl_normailAttack * level;
            // Combat stats use the base_ and lvl_ fields. For example, base_life 100 with lvl_life
            // 20 at level 5 gives 200.
            prop.life = baseProp.base_life + baseProp.lvl_life * level;
            prop.phyDefense = baseProp.base_phyDefense + baseProp.lvl_phyDefense * level;
            prop.magicDefense = baseProp.base_magicDefense + baseProp.lvl_magicDefense * level;
            prop.skillAttack = baseProp.base_magicattack + baseProp.lvl_magicattack * level;
        }

        /// <summary>
        /// Performs the same computation as ApplyLevelStats, step for step, so the two give
        /// identical results for the same inputs.
        /// </summary>
        public static void RefreshUnitStats(ref HeroData2 prop, int quality, int level)
        {
            float stamina = prop.fStamina;
            float strength = prop.fStrength;
            float agile = prop.fAgile;
            float wit = prop.fWit;
            var baseProp = RoleConfigStore.Instance.GetRole((int)prop.ID);
            prop = baseProp;
            int lvl = level;
            prop.fStamina = baseProp.fStamina + baseProp.staminaAdd * (float)lvl;
            prop.fStrength = baseProp.fStrength + baseProp.strengthAdd * (float)lvl;
            prop.fAgile = baseProp.fAgile + baseProp.agileAdd * (float)lvl;
            prop.fWit = baseProp.fWit + baseProp.witAdd * (float)lvl;
            prop.normalAttack = baseProp.base_normalAttack + baseProp.lvl_normailAttack * level;
            prop.life = baseProp.base_life + baseProp.lvl_life * level;
            prop.phyDefense = baseProp.base_phyDefense + baseProp.lvl_phyDefense * level;
            prop.magicDefense = baseProp.base_magicDefense + baseProp.lvl_magicDefense * level;
            prop.skillAttack = baseProp.base_magicattack + baseProp.lvl_magicattack * level;
        }

        /// <summary>
        /// Attributes still scale with level, but the five combat stats use the p_ tables and scale
        /// with quality instead. ResetProps runs right after the reload and before any stat is
        /// written, and ApplyQuality runs last, on top of those values.
        /// </summary>
        public static void RebuildUnitStats(ref HeroData2 prop, int quality, int level)
        {
            var baseProp = RoleConfigStore.Instance.GetRole((int)prop.ID);
            prop = baseProp;
            prop.ResetProps();
            int lvl = level;
            prop.fStamina = baseProp.fStamina + baseProp.staminaAdd * (float)lvl;
            prop.fStrength = baseProp.fStrength + baseProp.strengthAdd * (float)lvl;
            prop.fAgile = baseProp.fAgile + baseProp.agileAdd * (float)lvl;
            prop.fWit = baseProp.fWit + baseProp.witAdd * (float)lvl;
            // For example, p_life.pBase 500 with pQuaAdd 50 at quality 3 gives life 650 before
            // ApplyQuality, whatever the level.
            prop.life = baseProp.p_life.pBase + baseProp.p_life.pQuaAdd * (float)quality;
            prop.normalAttack = baseProp.p_attack.pBase + baseProp.p_attack.pQuaAdd * (float)quality;
            prop.skillAttack = baseProp.p_magicAttack.pBase + baseProp.p_magicAttack.pQuaAdd * (float)quality;
            prop.phyDefense = baseProp.p_phyDefance.pBase + baseProp.p_phyDefance.pQuaAdd * (float)quality;
            prop.magicDefense = baseProp.p_magicDefance.pBase + baseProp.p_magicDefance.pQuaAdd * (float)quality;
            prop.ApplyQuality(quality);
        }

        /// <summary>
        /// Thin wrapper. SkillBuild.Init receives the id, quality and level unchanged.
        /// </summary>
        public static SkillBuild CreateSkillBuild(int skillId, int quality, int level)
        {
            SkillBuild build = new SkillBuild();
            build.Init(skillId, quality, level);
            return build;
        }
        /// <summary>
        /// Appends one random catalog skill at quality 1 and level 1. If GetSkill finds nothing,
        /// CloneSkill returns null and a null entry is appended.
        /// </summary>
        public static void AddRandomSkill(HeroData unit)
        {
            int skillId = ConfigManager.Instance.GetRandomSkillId();
            SkillData template = ConfigManager.Instance.GetSkill(skillId);
            SkillData skill = CloneSkill(template, 1, 1);
            unit.list_skill.Add(skill);
        }

        /// <summary>
        /// Uses source only for its ID. The skill returned is a fresh GetSkill lookup, configured
        /// by Setup with the given quality and level. A null source returns null without touching
        /// the catalog.
        /// </summary>
        public static SkillData CloneSkill(SkillData source, int quality, int level)
        {
            if (source == null)
            {
                return null;
            }
            SkillData skill = ConfigManager.Instance.GetSkill(source.ID);
            skill.Setup(quality, level);
            return skill;
        }

        /// <summary>
        /// An unknown id makes GetSkill's result null, and CloneSkill then returns null.
        /// </summary>
        public static SkillData CreateSkillById(int skillId, int quality, int level)
        {
            SkillData template = ConfigManager.Instance.GetSkill(skillId);
            return CloneSkill(template, quality, level);
        }

        /// <summary>
        /// Calls Setup directly on the object that BuffManager returns for buffId. It logs and
        /// returns null when the id is unknown.
        /// </summary>
        public static BuffData CreateBuff(int buffId, int quality, int level)
        {
            BuffData template = BuffManager.Instance.GetBuff(buffId);
            if (template == null)
            {
                Debug.LogError("创建buff出错，未找到改buff： " + buffId);
                return null;
            }
            BuffData buff = template;
            buff.Setup(quality, level);
            return buff;
        }

        /// <summary>
        /// The repository entry is duplicated with UnityEngine.Object.Instantiate before SetLevel
        /// runs, so the level change lands on the clone and not on the shared asset. Returns null
        /// when equipId has no entry.
        /// </summary>
        public static EquipUpgradeInfo CreateEquip(int equipId, int level)
        {
            equipData first = EquipRepository.Instance.GetEquip(equipId);
            equipData data = EquipRepository.Instance.GetEquip(equipId);
            if (data == null)
            {
                return null;
            }
            data = (equipData)UnityEngine.Object.Instantiate(data);
            EquipUpgradeInfo info = new EquipUpgradeInfo();
            info.data = data;
            info.SetLevel(level);
            return info;
        }

        /// <summary>
        /// A count of 2 adds one random skill and a count of 3 adds two different random skills.
        /// Any other count adds nothing. Skills take the unit's own quality and level.
        /// </summary>
        public static void AddMonsterSkills(HeroData unit, int count, int unused)
        {
            if (count == 2)
            {
                int skillId = ConfigManager.Instance.GetRandomSkillId();
                SkillData template = ConfigManager.Instance.GetSkill(skillId);
                SkillData skill = CloneSkill(template, unit.prop.quality, unit.lvl);
                Debug.Log("增加怪物随机技能" + skill.name);
                unit.list_skill.Add(skill);
            }
            if (count == 3)
            {
                List<int> skillIds = new List<int>();
                int firstId = ConfigManager.Instance.GetRandomSkillId();
                skillIds.Add(firstId);
                int secondId;
                // The empty-bodied loop keeps drawing until the second id differs from the first.
                // It ends only if GetRandomSkillId can return at least two distinct ids.
                for (secondId = firstId; secondId == firstId; secondId = ConfigManager.Instance.GetRandomSkillId())
                {
                }
                skillIds.Add(secondId);
                for (int index = 0; index < skillIds.Count; index++)
                {
                    int skillId = skillIds[index];
                    SkillData template = ConfigManager.Instance.GetSkill(skillId);
                    SkillData skill = CloneSkill(template, unit.prop.quality, unit.lvl);
                    Debug.Log("增加怪物随机技能" + skill.name);
                    unit.list_skill.Add(skill);
                }
            }
        }

        /// <summary>
        /// A zero in skillIds is a placeholder for a random skill. Non-zero ids are added first, in
        /// list order. The placeholders are then filled with random ids that the unit does not
        /// already own and that were not added earlier in this call. For example, owned [7] and
        /// skillIds [3,0,0] add skill 3, then two random skills outside {7,3} that also differ from
        /// each other. A null skillIds list adds nothing.
        /// </summary>
        public static void AddSkillsByIds(HeroData unit, int quality, int level, List<int> skillIds)
        {
            if (skillIds == null)
            {
                return;
            }
            List<int> ownedIds = new List<int>();
            int index;
            SkillData owned;
            // Null slots in list_skill are skipped, so they do not block any id.
            for (index = 0; index < unit.list_skill.Count; index++)
            {
                owned = unit.list_skill[index];
                if (owned != null)
                {
                    ownedIds.Add(owned.ID);
                }
            }
            int randomCount = 0;
            for (int i = 0; i < skillIds.Count; i++)
            {
                int skillId = skillIds[i];
                if (skillId == 0)
                {
                    randomCount++;
                }
                else
                {
                    SkillData template = ConfigManager.Instance.GetSkill(skillId);
                    SkillData skill = CloneSkill(template, unit.prop.quality, unit.lvl);
                    Debug.Log("增加怪物随机技能" + skill.name);
                    unit.list_skill.Add(skill);
                    // Recording each new id keeps the random fill below from picking it again.
                    ownedIds.Add(skill.ID);
                }
            }
            for (int i = 0; i < randomCount; i++)
            {
                int randomId = ConfigManager.Instance.GetRandomSkillId();
                // Redraws until the id is not in ownedIds. This ends only when the catalog can
                // still offer an id the unit lacks.
                for (; ContainsId(randomId, ownedIds); randomId = ConfigManager.Instance.GetRandomSkillId())
                {
                }
                SkillData template = ConfigManager.Instance.GetSkill(randomId);
                SkillData skill = CloneSkill(template, unit.prop.quality, unit.lvl);
                Debug.Log("增加怪物随机技能" + skill.name);
                unit.list_skill.Add(skill);
                ownedIds.Add(skill.ID);
            }
        }

        /// <summary>
        /// Linear scan, which is enough for the handful of skills a unit carries.
        /// </summary>
        private static bool ContainsId(int id, List<int> ids)
        {
            for (int count = ids.Count, index = 0; index < count; index++)
            {
                if (id == ids[index])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Multiplies attack, both defenses and life in place. For example, a factor of 1.5 turns
        /// life 200 into 300. Speeds and AI level are left as they are.
        /// </summary>
        public static void ScaleMonsterStats(HeroData unit, float factor)
        {
            unit.prop.normalAttack *= factor;
            unit.prop.phyDefense *= factor;
            unit.prop.magicDefense *= factor;
            unit.prop.life *= factor;
        }

        /// <summary>
        /// Wraps the catalog template for itemId in a new ItemEntry. The template lookup result is
        /// passed to SetItemRef as it is, even when it is null.
        /// </summary>
        public ItemEntry BuildItemRecord(int itemId)
        {
            ItemEntry entry = new ItemEntry();
            ItemTemplate template = ItemCatalog.Instance.GetItem(itemId);
            entry.SetItemRef(template);
            return entry;
        }

        /// <summary>
        /// Copies the login payload into loginData, mostly as strings. loginData is passed by ref
        /// so the writes land in the caller's variable. The try block swallows any exception, such
        /// as a missing key or a failed conversion. In that case, fields assigned before the
        /// failing line keep their values and the rest stay at their defaults.
        /// </summary>
        public static void ReadLoginData(ref js_game_user_login_data loginData, IDictionary data)
        {
            try
            {
                //读取游戏用户数据；
                loginData.coin = data["coin"].ToString();
                loginData.diamond = data["diamond"].ToString();
                loginData.exp = data["exp"].ToString();
                loginData.level = data["level"].ToString();
                loginData.name = data["name"].ToString();
                loginData.num = data["num"].ToString();
                loginData.role = data["role"].ToString();
                loginData.sta = data["sta"].ToString();
                loginData.merit = data["merit"].ToString();
                loginData.repute = data["repute"].ToString();
                loginData.soul = data["soul"].ToString();
                loginData.quality = data["quality"].ToString();
                // This field and the ones from sp_update_time on are converted to int.
                // Convert.ToInt32 turns a null value into 0 instead of throwing.
                loginData.yzCoin = Convert.ToInt32(data["expe_coin"]);
                loginData.guide_step = data["guide"].ToString();
                loginData.vip_level = data["vip_level"].ToString();
                loginData.sp = Convert.ToString(data["sp"]);
                loginData.sp_update_time = Convert.ToInt32(data["sp_update_time"]);
                int heroMaxBase = Convert.ToInt32(data["hero_max_base"]);
                int heroMaxAdd = Convert.ToInt32(data["hero_max_add"]);
                loginData.star = Convert.ToInt32(data["star"]);
                loginData.quaLvl = Convert.ToInt32(data["qlevel"]);
                loginData.lastStaUpdateTIme = data["sta_update_time"].ToString();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Adds coin to resource id 1, merit to id 3 and repute to id 2, in that order. It then
        /// adds experience, puts every item slot into the backpack, and adds each resource slot
        /// under its item_data.id. A resource slot with null item_data, which ParseRewardEntry can
        /// produce, throws here.
        /// </summary>
        public static void ApplyBattleResult(RewardBundle reward)
        {
            MainRole me = PlayerManager.Instance.theMe;
            me.AddResource(1, reward.coin);
            me.AddResource(3, reward.merit);
            me.AddResource(2, reward.repute);
            me.addExp(reward.exp);
            for (int count = reward.itemList.Count, index = 0; index < count; index++)
            {
                ItemSlot<ItemEntry> slot = reward.itemList[index];
                BackpackManager.Instance.AddItemSlot(slot);
            }
            for (int count = reward.itemResourceList.Count, index = 0; index < count; index++)
            {
                ItemSlot<RuneConfig> resourceSlot = reward.itemResourceList[index];
                int resourceId = resourceSlot.item_data.id;
                int amount = resourceSlot.count;
                me.AddResource(resourceId, amount);
            }
        }

        /// <summary>
        /// Treats quality 0 as 1 and then asks the config store for the role id that pairs realId
        /// with that quality.
        /// </summary>
        public static int ResolveQualityId(int realId, int quality)
        {
            if (quality == 0)
            {
                quality = 1;
            }
            return RoleConfigStore.Instance.GetRoleIdByRealId(realId, quality);
        }

        /// <summary>
        /// Builds a new unit one quality step up, according to the unit's upgrade rule, and leaves
        /// the original unit unchanged. The caller must swap the result in. result is set to -1
        /// when there is no rule, -2 when the rule has no upgrade target, -3 when the target role
        /// cannot be created, and 0 on success. Only the success path returns a non-null unit.
        /// </summary>
        public static HeroData ApplyQualityLevel(HeroData unit, ref int result)
        {
            int realId = unit.prop.real_id;
            int quality = unit.prop.quality;
            int qualityLvl = unit.qualityLvl;
            UpgradeRule rule = UpgradeRuleManager.Instance.GetRuleForItem(unit);
            if (rule == null)
            {
                result = -1;
                Debug.LogError("角色配置等级配置错误： " + unit.prop.quality + "_" + qualityLvl);
                return null;
            }
            UpgradeRule nextRule = rule.GetUpgradeTarget();
            if (nextRule == null)
            {
                result = -2;
                Debug.LogError("角色配置等级配置错误： " + unit.prop.quality + "_" + qualityLvl);
                return null;
            }
            int nextQuality = nextRule.cur_quality;
            int nextQualityLvl = nextRule.qua_lvl;
            // The same real_id family is looked up at the new quality. For example, real_id 10
            // with a next rule of cur_quality 2 resolves ResolveQualityId(10, 2).
            int roleId = ResolveQualityId(realId, nextQuality);
            // CreateUnit sets star 1 and the new quality level here. The lines below carry over
            // the identity and progress of the old unit.
            HeroData upgraded = CreateUnit(roleId, nextQualityLvl, unit.lvl);
            if (upgraded == null)
            {
                result = -3;
                return upgraded;
            }
            // Skills are rebuilt through CloneSkillList, so the new unit gets its own skill
            // objects in the same slots, null slots included.
            upgraded.list_skill = CloneSkillList(unit.list_skill);
            // Only units of type RT_ROLE keep their custom nickname. Any other type takes the new
            // config's name.
            if (upgraded.prop.role_type == RoleType.RT_ROLE)
            {
                upgraded.nickName = unit.nickName;
            }
            else
            {
                upgraded.nickName = upgraded.prop.Name;
            }
            upgraded.uuid = unit.uuid;
            upgraded.exp = unit.exp;
            upgraded.lvl = unit.lvl;
            upgraded.star = unit.star;
            upgraded.qualityLvl = nextQualityLvl;
            // RefreshSkills must run after list_skill and qualityLvl are set, because those are
            // the values it works from.
            upgraded.RefreshSkills();
            upgraded.SetEquips(HeraldryEquipManager.Instance.list_equips);
            result = 0;
            return upgraded;
        }

        /// <summary>
        /// Keeps list positions, including null entries, so slot indexes match the source. Each
        /// non-null skill is recreated through CreateSkillById with the same ID, quality and lvl. A
        /// null input list throws at skills.Count.
        /// </summary>
        public static List<SkillData> CloneSkillList(List<SkillData> skills)
        {
            List<SkillData> copies = new List<SkillData>();
            for (int count = skills.Count, index = 0; index < count; index++)
            {
                SkillData skill = skills[index];
                if (skill != null)
                {
                    SkillData copy = CreateSkillById(skill.ID, skill.quality, skill.lvl);
                    copies.Add(copy);
                }
                else
                {
                    copies.Add(null);
                }
            }
            return copies;
        }

        /// <summary>
        /// Reads id, level, exp, qlevel, uuid, create_time and skill from one server entry. The
        /// "skill" value is cast with as, so a value that is not a list becomes null and makes
        /// ApplySkillList throw. Returns null and logs when the role id is unknown.
        /// </summary>
        public static HeroData CreateBabyFromData(IDictionary data)
        {
            int roleId = Convert.ToInt32(data["id"]);
            int level = Convert.ToInt32(data["level"]);
            int exp = Convert.ToInt32(data["exp"]);
            int qualityLvl = Convert.ToInt32(data["qlevel"]);
            string uuid = Convert.ToString(data["uuid"]);
            int createTime = Convert.ToInt32(data["create_time"]);
            object skillData = data["skill"];
            IList<object> skills = skillData as IList<object>;
            HeroData baby = CreateUnit(roleId, qualityLvl, level);
            if (baby == null)
            {
                Debug.LogError("创建宝宝出错");
                return null;
            }
            ApplySkillList(baby, skills);
            baby.uuid = uuid;
            baby.lvl = level;
            baby.exp = exp;
            baby.bornTime = createTime;
            baby.SetEquips(HeraldryEquipManager.Instance.list_equips);
            return baby;
        }

        /// <summary>
        /// Like CreateBabyFromData, but it also reads soul, star and the isActivated flag into
        /// is_call. The star value replaces the default of 1 that CreateUnit sets.
        /// </summary>
        public static HeroData CreatePetFromData(IDictionary data)
        {
            int realId = Convert.ToInt32(data["realId"]);
            int roleId = Convert.ToInt32(data["id"]);
            int level = Convert.ToInt32(data["level"]);
            int qualityLvl = Convert.ToInt32(data["qlevel"]);
            int exp = Convert.ToInt32(data["exp"]);
            int star = Convert.ToInt32(data["star"]);
            int soul = Convert.ToInt32(data["soul"]);
            bool isActivated = Convert.ToBoolean(data["isActivated"]);
            List<object> skills = data["skill"] as List<object>;
            HeroData pet = CreateUnit(roleId, qualityLvl, level);
            if (pet == null)
            {
                Debug.LogError("创建宝宝出错");
                return null;
            }
            ApplySkillList(pet, skills);
            pet.lvl = level;
            pet.exp = exp;
            pet.soul = soul;
            pet.star = star;
            pet.is_call = isActivated;
            pet.SetEquips(HeraldryEquipManager.Instance.list_equips);
            return pet;
        }

        /// <summary>
        /// Updates an existing unit in place and returns the same object. The config is swapped
        /// only when the server's id differs from pet.prop.ID, and the stats are not scaled again
        /// after the swap. An unknown new id returns null before any field of pet changes.
        /// </summary>
        public static HeroData UpdatePetFromData(IDictionary data, HeroData pet)
        {
            int realId = Convert.ToInt32(data["realId"]);
            int roleId = Convert.ToInt32(data["id"]);
            int level = Convert.ToInt32(data["level"]);
            int qualityLvl = Convert.ToInt32(data["qlevel"]);
            int exp = Convert.ToInt32(data["exp"]);
            int star = Convert.ToInt32(data["star"]);
            int soul = Convert.ToInt32(data["soul"]);
            bool isActivated = Convert.ToBoolean(data["isActivated"]);
            List<object> skills = data["skill"] as List<object>;
            int currentId = Convert.ToInt32(pet.prop.ID);
            if (currentId != roleId)
            {
                var config = RoleConfigStore.Instance.GetRole(roleId);
                if (config == null)
                {
                    Debug.LogError("创建生物错误id： " + roleId);
                    return null;
                }
                HeroData2 prop = config;
                pet.prop = prop;
            }
            pet.qualityLvl = qualityLvl;
            pet.lvl = level;
            pet.exp = exp;
            pet.soul = soul;
            pet.star = star;
            pet.is_call = isActivated;
            // Skills are written slot by slot, so a slot whose incoming id is 0 keeps the skill it
            // already had.
            ApplySkillList(pet, skills);
            pet.SetEquips(HeraldryEquipManager.Instance.list_equips);
            return pet;
        }

        /// <summary>
        /// Casts with as, so a payload that is not a dictionary reaches RewardBundle.init as null.
        /// </summary>
        public static RewardBundle ParseBattleResult(object data)
        {
            RewardBundle reward = new RewardBundle();
            IDictionary dict = data as IDictionary;
            reward.init(dict);
            return reward;
        }

        /// <summary>
        /// Same as ParseBattleResult, for callers that already hold a dictionary.
        /// </summary>
        public static RewardBundle ParseBattleResultDict(IDictionary data)
        {
            RewardBundle reward = new RewardBundle();
            reward.init(data);
            return reward;
        }

        /// <summary>
        /// Reads uuid, id, level and create_time, and hands them to HeraldryEquipManager, which
        /// builds the EquipData.
        /// </summary>
        public static EquipData ParseBabyEntry(IDictionary data)
        {
            string uuid = Convert.ToString(data["uuid"]);
            int equipId = Convert.ToInt32(data["id"]);
            int level = Convert.ToInt32(data["level"]);
            int createTime = Convert.ToInt32(data["create_time"]);
            EquipData equip = HeraldryEquipManager.Instance.CreateEquipFromDataId(equipId, level, uuid, createTime);
            return equip;
        }

        /// <summary>
        /// Each message is a dictionary whose "t" value selects the handler and whose "i" value is
        /// its payload. Handlers run in list order, so later messages see the effects of earlier
        /// ones. An unknown type is logged and skipped, but an exception inside a handler
        /// propagates and stops the remaining messages. data must be a List&lt;object&gt;, or
        /// messages is null and Count throws.
        /// </summary>
        public static void ApplySyncMessages(object data)
        {
            List<object> messages = data as List<object>;
            for (int count = messages.Count, index = 0; index < count; index++)
            {
                IDictionary message = (IDictionary)messages[index];
                string type = message["t"].ToString();
                object info = message["i"];
                ObjectHandler handler = FindHandler(type);
                if (handler != null)
                {
                    handler(info);
                    continue;
                }
                Debug.LogError("找不到网络信息同步处理" + type);
            }
        }

        /// <summary>
        /// Same loop, except a message whose type is the empty string is skipped without a log
        /// entry.
        /// </summary>
        public static void ApplySyncMessagesSkipEmpty(object data)
        {
            List<object> messages = data as List<object>;
            for (int count = messages.Count, index = 0; index < count; index++)
            {
                IDictionary message = (IDictionary)messages[index];
                string type = message["t"].ToString();
                object info = message["i"];
                if (type == string.Empty)
                {
                    continue;
                }
                ObjectHandler handler = FindHandler(type);
                if (handler != null)
                {
                    handler(info);
                    continue;
                }
                Debug.LogError("找不到网络信息同步处理" + type);
            }
        }

        /// <summary>
        /// Builds a resource slot from "id" and "qtt". An unknown resource id is logged, but the
        /// slot is still returned, holding the count and a null item_data.
        /// </summary>
        public static ItemSlot<RuneConfig> ParseRewardEntry(IDictionary data)
        {
            ItemSlot<RuneConfig> slot = new ItemSlot<RuneConfig>();
            int resourceId = Convert.ToInt32(data["id"]);
            int amount = Convert.ToInt32(data["qtt"]);
            slot.count = amount;
            RuneConfig resource = ItemCatalog.Instance.GetResource(resourceId);
            if (resource == null)
            {
                Debug.LogError("创建资源描述错误 id： " + resourceId);
            }
            slot.item_data = resource;
            return slot;
        }

        /// <summary>
        /// Iterates the configured goddesses rather than the payload, so payload keys that no
        /// goddess uses are ignored. Each amount is read under the goddess's id as a string and
        /// stored under the dictionary key of that goddess.
        /// </summary>
        public static void UpdateGoddessRunes(IDictionary data)
        {
            Dictionary<int, BabyData> goddesses = BabySummonConfig.Instance.dic_goddess;
            foreach (KeyValuePair<int, BabyData> pair in goddesses)
            {
                BabyData goddess = pair.Value;
                string key = goddess.id.ToString();
                int amount = Convert.ToInt32(data[key]);
                // When there is no player yet, the value is dropped rather than parked, unlike
                // ApplyResourceUpdate.
                if (PlayerManager.Instance.theMe != null)
                {
                    PlayerManager.Instance.theMe.StoreResource(pair.Key, amount);
                }
            }
        }

        /// <summary>
        /// Replaces the resource store wholesale: it clears it first, then stores each id and qtt
        /// as an absolute value. An empty list therefore leaves the player with no resources.
        /// Without a player, the loop still converts every entry but stores nothing.
        /// </summary>
        public static void ApplyItemUpdates(object data)
        {
            List<object> items = data as List<object>;
            int count = items.Count;
            if (PlayerManager.Instance.theMe != null)
            {
                PlayerManager.Instance.theMe.ClearResources();
            }
            for (int index = 0; index < count; index++)
            {
                IDictionary item = items[index] as IDictionary;
                int resourceId = Convert.ToInt32(item["id"]);
                int amount = Convert.ToInt32(item["qtt"]);
                if (PlayerManager.Instance.theMe != null)
                {
                    PlayerManager.Instance.theMe.StoreResource(resourceId, amount);
                }
            }
        }

        /// <summary>
        /// Keeps the server's order. Each entry goes through ParseBabyEntry.
        /// </summary>
        public static List<EquipData> ParseBabyList(object data)
        {
            List<EquipData> equips = new List<EquipData>();
            List<object> entries = data as List<object>;
            for (int count = entries.Count, index = 0; index < count; index++)
            {
                IDictionary entry = entries[index] as IDictionary;
                EquipData equip = ParseBabyEntry(entry);
                equips.Add(equip);
            }
            return equips;
        }

        /// <summary>
        /// Returns null for a null payload or when "current" is 0. Otherwise it builds a Heraldry
        /// from the repository entry for current, calls RefreshSkill before any equipment is
        /// attached, and then adds each item through AddEquipAndSkill.
        /// </summary>
        public static Heraldry ParseItemPage(object data)
        {
            if (data == null)
            {
                return null;
            }
            IDictionary dict = data as IDictionary;
            int current = Convert.ToInt32(dict["current"]);
            if (current == 0)
            {
                return null;
            }
            List<object> items = dict["items"] as List<object>;
            Heraldry heraldry = new Heraldry();
            heraldry.refData = EquipRepository.Instance.GetHeraldry(current);
            heraldry.RefreshSkill();
            for (int index = 0; index < items.Count; index++)
            {
                IDictionary item = items[index] as IDictionary;
                EquipData equip = ParseBabyEntry(item);
                heraldry.AddEquipAndSkill(equip);
            }
            return heraldry;
        }

        /// <summary>
        /// Builds another player's view. The "role" and "quality" values are combined into a
        /// concrete role id through ResolveQualityId, and the unit is flagged as a world player,
        /// with its nickname and skills taken from the payload. If that role id has no config,
        /// CreateUnitFromConfig returns null and the next line throws.
        /// </summary>
        public static WorldPlayer ParseWorldPlayer(object data)
        {
            IDictionary dict = data as IDictionary;
            WorldPlayer worldPlayer = new WorldPlayer();
            int worldId = Convert.ToInt32(dict["world_id"]);
            string name = Convert.ToString(dict["name"]);
            int level = Convert.ToInt32(dict["level"]);
            int role = Convert.ToInt32(dict["role"]);
            int qualityLvl = Convert.ToInt32(dict["qlevel"]);
            int combatPoint = Convert.ToInt32(dict["combat_point"]);
            int quality = Convert.ToInt32(dict["quality"]);
            int star = Convert.ToInt32(dict["star"]);
            worldPlayer.union_name = Convert.ToString(dict["union_name"]);
            IDictionary skillData = (IDictionary)dict["skill"];
            List<object> heroes = (List<object>)dict["hero"];
            object hallow = dict["hallow"];
            int roleId = ResolveQualityId(role, quality);
            HeroData player = CreateUnitFromConfig(roleId, qualityLvl, level, star);
            player.star = star;
            player.is_world_palyer = true;
            worldPlayer.player = player;
            worldPlayer.world_uuid = worldId;
            worldPlayer.player.nickName = name;
            worldPlayer.player.LoadSkills(skillData);
            // The "hallow" payload may be null or report current 0, in which case a null heraldry
            // is handed to SetHeraldry.
            Heraldry heraldry = ParseItemPage(hallow);
            object partner = dict["partner"];
            worldPlayer.LoadPartners(partner);
            ((EmployData)worldPlayer).SetHeraldry(heraldry);
            return worldPlayer;
        }
        /// <summary>
        /// Fills a battle summary. The hero list starts with the local player, marked isMe,
        /// followed by each non-null team role. lvFrom and lvTo both take the current level, so no
        /// level change shows here. The reward's lists are assigned by reference, so the summary
        /// and the RewardBundle share them.
        /// </summary>
        public static void FillMapOverFromPlayer(ref js_map_over mapOver, RewardBundle reward, int result)
        {
            mapOver.r = result;
            mapOver.data = default(js_map_over_response);
            mapOver.data.gain = default(js_map_gain);
            // Init must run on the fresh gain struct before the fields below are written, since
            // those writes would otherwise land on a gain that Init then sets up.
            mapOver.data.gain.Init();
            var heroList = new List<js_map_over_role_detail>();
            var meDetail = default(js_map_over_role_detail);
            meDetail.isMe = true;
            meDetail.roleData = PlayerManager.Instance.theMe;
            meDetail.lvFrom = meDetail.roleData.lvl;
            meDetail.lvTo = meDetail.roleData.lvl;
            heroList.Add(meDetail);
            List<HeroData> roles = TeamManager.Instance.GetTeamRoles();
            for (int index = 0; index < roles.Count; index++)
            {
                HeroData role = roles[index];
                if (role == null)
                {
                    continue;
                }
                var detail = default(js_map_over_role_detail);
                detail.isMe = false;
                detail.roleData = roles[index];
                detail.lvTo = roles[index].lvl;
                detail.lvFrom = roles[index].lvl;
                heroList.Add(detail);
            }
            mapOver.data.gain.fightLocalSort = 1;
            mapOver.data.gain.coin = reward.coin;
            mapOver.data.gain.merit = reward.merit;
            mapOver.data.gain.repute = reward.repute;
            mapOver.data.gain.soul = reward.soul;
            mapOver.data.gain.battleHeroList = heroList;
            mapOver.data.gain.itemList = reward.itemList;
            mapOver.data.gain.itemResourceList = reward.itemResourceList;
            mapOver.data.gain.list_soul = reward.list_soul;
            mapOver.data.gain.unionCoin = reward.unionCoin;
            mapOver.data.gain.yzCoin = reward.yzCoin;
            mapOver.data.gain.list_GodEquip = reward.list_thisGodEquip;
            mapOver.data.gain.list_baby_get = reward.list_thisBaby;
        }
        /// <summary>
        /// Same fill as FillMapOverFromPlayer, but the roles come from GetJDCTeam and there is no
        /// isMe entry for the local player.
        /// </summary>
        public static void FillMapOverFromMap(ref js_map_over mapOver, RewardBundle reward, int result)
        {
            mapOver.r = result;
            mapOver.data = default(js_map_over_response);
            mapOver.data.gain = default(js_map_gain);
            mapOver.data.gain.Init();
            var heroList = new List<js_map_over_role_detail>();
            List<HeroData> roles = TeamManager.Instance.GetJDCTeam().roles;
            for (int index = 0; index < roles.Count; index++)
            {
                HeroData role = roles[index];
                if (role == null)
                {
                    continue;
                }
                var detail = default(js_map_over_role_detail);
                detail.isMe = false;
                detail.roleData = roles[index];
                detail.lvTo = roles[index].lvl;
                detail.lvFrom = roles[index].lvl;
                heroList.Add(detail);
            }
            mapOver.data.gain.fightLocalSort = 1;
            mapOver.data.gain.coin = reward.coin;
            mapOver.data.gain.merit = reward.merit;
            mapOver.data.gain.repute = reward.repute;
            mapOver.data.gain.soul = reward.soul;
            mapOver.data.gain.battleHeroList = heroList;
            mapOver.data.gain.itemList = reward.itemList;
            mapOver.data.gain.itemResourceList = reward.itemResourceList;
            mapOver.data.gain.list_soul = reward.list_soul;
            mapOver.data.gain.unionCoin = reward.unionCoin;
            mapOver.data.gain.yzCoin = reward.yzCoin;
            mapOver.data.gain.list_GodEquip = reward.list_thisGodEquip;
            mapOver.data.gain.list_baby_get = reward.list_thisBaby;
        }

        /// <summary>
        /// Same fill again, using the baby team selected by teamId and no local-player entry.
        /// </summary>
        public static void FillMapOverFromDungeon(ref js_map_over mapOver, RewardBundle reward, int result, int teamId)
        {
            mapOver.r = result;
            mapOver.data = default(js_map_over_response);
            mapOver.data.gain = default(js_map_gain);
            mapOver.data.gain.Init();
            List<js_map_over_role_detail> heroList = new List<js_map_over_role_detail>();
            List<HeroData> roles = TeamManager.Instance.GetBabyTeam(teamId).roles;
            for (int index = 0; index < roles.Count; index++)
            {
                HeroData role = roles[index];
                if (role == null)
                {
                    continue;
                }
                var detail = default(js_map_over_role_detail);
                detail.isMe = false;
                detail.roleData = roles[index];
                detail.lvTo = roles[index].lvl;
                detail.lvFrom = roles[index].lvl;
                heroList.Add(detail);
            }
            mapOver.data.gain.fightLocalSort = 1;
            mapOver.data.gain.coin = reward.coin;
            mapOver.data.gain.merit = reward.merit;
            mapOver.data.gain.repute = reward.repute;
            mapOver.data.gain.soul = reward.soul;
            mapOver.data.gain.battleHeroList = heroList;
            mapOver.data.gain.itemList = reward.itemList;
            mapOver.data.gain.itemResourceList = reward.itemResourceList;
            mapOver.data.gain.list_soul = reward.list_soul;
            mapOver.data.gain.unionCoin = reward.unionCoin;
            mapOver.data.gain.yzCoin = reward.yzCoin;
            mapOver.data.gain.list_GodEquip = reward.list_thisGodEquip;
            mapOver.data.gain.list_baby_get = reward.list_thisBaby;
        }
        //加载公告数据
        public static List<MailData> ParseMailList(object data)
        {
            // When bornTime converts to an empty string (Convert.ToString gives that for null),
            // the mail is added with only its id set. Otherwise every display field is read, with
            // bornTime converted again as an int.
            List<MailData> mails = new List<MailData>();
            List<object> entries = data as List<object>;
            for (int count = entries.Count, index = 0; index < count; index++)
            {
                IDictionary entry = entries[index] as IDictionary;
                MailDetail mail = new MailDetail();
                mail.id = Convert.ToInt32(entry["id"]);
                string bornTime = Convert.ToString(entry["bornTime"]);
                if (bornTime == string.Empty)
                {
                    mails.Add(mail);
                    continue;
                }
                mail.title = Convert.ToString(entry["title"]);
                mail.bornTime = Convert.ToInt32(entry["bornTime"]);
                mail.validTime = Convert.ToInt32(entry["validTime"]);
                mail.describe = Convert.ToString(entry["describe"]);
                mail.sendHost = Convert.ToString(entry["sendHost"]);
                mail.quality = Convert.ToInt32(entry["quality"]);
                mails.Add(mail);
            }
            return mails;
        }
        //加载邮件数据
        public static List<MailData> ParseMailWithReward(object data)
        {
            // Each entry's rewardContent is a serialized string. ConfigReader.Parse turns it into
            // a dictionary, which becomes a RewardBundle on exReward. A result that is not a
            // dictionary makes the cast throw.
            List<MailData> mails = new List<MailData>();
            List<object> entries = data as List<object>;
            for (int count = entries.Count, index = 0; index < count; index++)
            {
                IDictionary entry = entries[index] as IDictionary;
                var mail = new MailWithReward();
                mail.id = Convert.ToInt32(entry["id"]);
                mail.title = Convert.ToString(entry["title"]);
                mail.bornTime = Convert.ToInt32(entry["bornTime"]);
                mail.validTime = Convert.ToInt32(entry["validTime"]);
                mail.describe = Convert.ToString(entry["describe"]);
                mail.sendHost = Convert.ToString(entry["sendHost"]);
                mail.quality = Convert.ToInt32(entry["quality"]);
                mail.is_open = Convert.ToBoolean(entry["is_open"]);
                string rewardContent = Convert.ToString(entry["rewardContent"]);
                IDictionary rewardData = (IDictionary)ConfigReader.Parse(rewardContent);
                mail.Icon = Convert.ToInt32(entry["icon"]);
                mail.exReward = ParseBattleResultDict(rewardData);
                mails.Add(mail);
            }
            return mails;
        }
        //加载世界信件
        public static List<MailData> ParseWorldMail(object data)
        {
            // The describe text arrives Base64-encoded and is decoded as UTF-8 before the mail is
            // stored. Input that is not valid Base64 throws FormatException and stops the whole
            // list.
            List<MailData> mails = new List<MailData>();
            List<object> entries = data as List<object>;
            for (int count = entries.Count, index = 0; index < count; index++)
            {
                IDictionary entry = entries[index] as IDictionary;
                SavedLeaveMsgMail mail = new SavedLeaveMsgMail();
                mail.id = Convert.ToInt32(entry["id"]);
                mail.title = Convert.ToString(entry["title"]);
                mail.bornTime = Convert.ToInt32(entry["bornTime"]);
                mail.validTime = Convert.ToInt32(entry["validTime"]);
                mail.describe = Convert.ToString(entry["describe"]);
                mail.sendHost = Convert.ToString(entry["sendHost"]);
                mail.quality = Convert.ToInt32(entry["quality"]);
                mail.world_id = Convert.ToInt32(entry["world_id"]);
                byte[] bytes = Convert.FromBase64String(mail.describe);
                mail.describe = Encoding.UTF8.GetString(bytes);
                mails.Add(mail);
            }
            return mails;
        }
        public static void ApplyLoginData(object data)//加载用户登录相关信息
        {
            // ReadLoginData swallows its own exceptions. The VIP counters below are read outside
            // that guard, though, so a missing or malformed key there propagates to the sync loop.
            IDictionary dict = data as IDictionary;
            js_game_user_login_data loginData = default(js_game_user_login_data);
            ServerSyncHandlers.ReadLoginData(ref loginData, dict);
            // The parsed login data reaches PlayerManager only once theMe exists. ActivityManager
            // gets the raw payload either way.
            if (PlayerManager.Instance.theMe != null)
            {
                PlayerManager.Instance.SetLoginData(loginData);
            }
            ActivityManager.Instance.ApplyLoginInfo(data);
            int sweepTimes = Convert.ToInt32(dict["vip_map_over"]);
            VipService.Instance.HaveSaodang = sweepTimes;
            int buyStaTimes = Convert.ToInt32(dict["vip_buy_sta"]);
            int buyCoinTimes = Convert.ToInt32(dict["vip_buy_coin"]);
            int buySpTimes = Convert.ToInt32(dict["vip_sp"]);
            ChatService.Instance.buyStaTimes = buyStaTimes;
            ChatService.Instance.butCoinTImes = buyCoinTimes;
            ChatService.Instance.buyJndTimes = buySpTimes;
            FeatureFlags.Instance.revive = Convert.ToInt32(dict["vip_reborn"]);
            int arenaRefreshTimes = Convert.ToInt32(dict["vip_refresh_arena"]);
            ArenaCallbacks.Instance.curReflashTimes = arenaRefreshTimes;
            FeatureFlags.Instance.today_speak_times = Convert.ToInt32(dict["chat"]);
        }

        /// <summary>
        /// Adds only units whose uuid BabyPackManager does not yet know. Existing entries are left
        /// as they are rather than updated. BABY_PACK_UPDATE is dispatched once, after the loop,
        /// even when nothing was added.
        /// </summary>
        public static void ApplyPetPackUpdate(object data)
        {
            List<object> entries = data as List<object>;
            for (int count = entries.Count, index = 0; index < count; index++)
            {
                IDictionary entry = (IDictionary)entries[index];
                string uuid = Convert.ToString(entry["uuid"]);
                HeroData existing = BabyPackManager.Instance.FindBaby(uuid);
                if (existing != null)
                {
                    continue;
                }
                HeroData baby = CreateBabyFromData(entry);
                BabyPackManager.Instance.PlaceBabyByState(baby);
            }
            GameEvents.Dispatch(GameEvents.BABY_PACK_UPDATE);
        }

        /// <summary>
        /// Forwards the same raw payload first to FeatureFlags and then to ActivityManager.
        /// </summary>
        public static void ApplyRoleInfo(object data)
        {
            IDictionary dict = data as IDictionary;
            FeatureFlags.Instance.ApplyDailyLog(data);
            ActivityManager.Instance.ApplyDailyLog(data);
        }

        /// <summary>
        /// Delegates to HeraldryEquipManager's own ApplyItemUpdates, not to the static method of
        /// that name in this class.
        /// </summary>
        public static void ApplyPlayerSync(object data)
        {
            HeraldryEquipManager.Instance.ApplyItemUpdates(data);
        }

        /// <summary>
        /// Pushes world_time into FeatureFlags and TrialManager. When LocalizedStrings reports a
        /// current-day value strictly between 0 and 60, FreeTicketManager.is_init is reset to
        /// false. A value of exactly 0 does not trigger the reset.
        /// </summary>
        public static void ApplyWorldTime(object data)
        {
            IDictionary dict = data as IDictionary;
            int worldTime = Convert.ToInt32(dict["world_time"]);
            FeatureFlags.Instance.WorldTime = worldTime;
            TrialManager.Instance.SetWorldTime(worldTime);
            if (LocalizedStrings.Instance != null && LocalizedStrings.Instance.GetCurrentDaySeconds() > 0 && LocalizedStrings.Instance.GetCurrentDaySeconds() < 60)
            {
                FreeTicketManager.Instance.is_init = false;
            }
        }

        /// <summary>
        /// The payload is cast with as, so a payload that is not a dictionary reaches
        /// UpdateGoddessRunes as null.
        /// </summary>
        public static void ApplyRuneSync(object data)
        {
            IDictionary dict = data as IDictionary;
            UpdateGoddessRunes(dict);
        }

        /// <summary>
        /// Replaces the resource store through ApplyItemUpdates, then refreshes the hero list's
        /// special-soul display only if that view exists.
        /// </summary>
        public static void ApplySpecialSoul(object data)
        {
            ApplyItemUpdates(data);
            if (HeroListMag.Ins != null)
            {
                HeroListMag.Ins.update_spe_soul_info();
            }
        }

        public static void ApplyMainlineUpdate(object data)
        {
            MainlineCallbacks.Instance.ApplyMainline(data);
        }

        public static void ApplyDailyUpdate(object data)
        {
            MainlineCallbacks.Instance.ApplyDaily(data);
        }

        /// <summary>
        /// Adds each qtt to the current amount, unlike ApplyItemUpdates and ApplyEssenceUpdate,
        /// which set absolute values. If the player does not exist yet, the whole payload is parked
        /// in bak_item_res, replacing any earlier parked one, and nothing is applied.
        /// </summary>
        public static void ApplyResourceUpdate(object data)
        {
            MainRole me = PlayerManager.Instance.theMe;
            if (me == null)
            {
                bak_item_res = data;
                return;
            }
            List<object> entries = data as List<object>;
            for (int count = entries.Count, index = 0; index < count; index++)
            {
                IDictionary entry = (IDictionary)entries[index];
                int resourceId = Convert.ToInt32(entry["id"]);
                int amount = Convert.ToInt32(entry["qtt"]);
                me._Resource.AddResource(resourceId, amount);
            }
            // Runs after all entries are added so the backpack syncs once with the final totals.
            BackpackManager.Instance.SyncRuneResources();
        }

        /// <summary>
        /// Must be called after theMe is set. If theMe is still null, ApplyResourceUpdate parks the
        /// payload again and the next line clears it, so the payload is lost.
        /// </summary>
        public static void FlushPendingItemResources()
        {
            if (bak_item_res != null)
            {
                ApplyResourceUpdate(bak_item_res);
                bak_item_res = null;
            }
        }

        /// <summary>
        /// Sets absolute amounts for the keys "5000" through "5004", since the loop bound is
        /// exclusive, plus the separate key "5085". It then refreshes the player UI and syncs the
        /// backpack. theMe must exist, or the first write throws.
        /// </summary>
        public static void ApplyRuneRange(object data)
        {
            int rangeEnd = 5005;
            int rangeStart = 5000;
            int scrollEnd = 5010;
            MainRole me = PlayerManager.Instance.theMe;
            IDictionary dict = (IDictionary)data;
            for (int runeId = rangeStart; runeId < rangeEnd; runeId++)
            {
                string key = runeId.ToString();
                int amount = Convert.ToInt32(dict[key]);
                me._Resource.dic_rune[runeId] = amount;
            }
            int extraAmount = Convert.ToInt32(dict["5085"]);
            me._Resource.dic_rune[5085] = extraAmount;
            me.RefreshUI();
            BackpackManager.Instance.SyncRuneResources();
        }

        /// <summary>
        /// Covers the next block, keys "5005" through "5009", with the same absolute writes, UI
        /// refresh and backpack sync.
        /// </summary>
        public static void ApplyRuneRangeLoop(object data)
        {
            int rangeEnd = 5005;
            int rangeStart = 5000;
            int scrollEnd = 5010;
            MainRole me = PlayerManager.Instance.theMe;
            IDictionary dict = (IDictionary)data;
            for (int runeId = rangeEnd; runeId < scrollEnd; runeId++)
            {
                string key = runeId.ToString();
                int amount = Convert.ToInt32(dict[key]);
                me._Resource.dic_rune[runeId] = amount;
            }
            me.RefreshUI();
            BackpackManager.Instance.SyncRuneResources();
        }

        /// <summary>
        /// Sets each rune id to the pushed qtt as an absolute value. Unlike the two range handlers
        /// above, it does not call RefreshUI.
        /// </summary>
        public static void ApplyEssenceUpdate(object data)
        {
            MainRole me = PlayerManager.Instance.theMe;
            List<object> entries = data as List<object>;
            for (int count = entries.Count, index = 0; index < count; index++)
            {
                IDictionary entry = (IDictionary)entries[index];
                int runeId = Convert.ToInt32(entry["id"]);
                int amount = Convert.ToInt32(entry["qtt"]);
                me._Resource.dic_rune[runeId] = amount;
            }
            BackpackManager.Instance.SyncRuneResources();
        }

        /// <summary>
        /// Passes each id and qtt to AddStackById, then dispatches PACK_UPDATE once for the whole
        /// batch.
        /// </summary>
        public static void ApplyItemInventoryUpdate(object data)
        {
            List<object> entries = data as List<object>;
            for (int count = entries.Count, index = 0; index < count; index++)
            {
                IDictionary entry = (IDictionary)entries[index];
                int itemId = Convert.ToInt32(entry["id"]);
                int amount = Convert.ToInt32(entry["qtt"]);
                BackpackManager.Instance.AddStackById(itemId, amount);
            }
            GameEvents.Dispatch(GameEvents.PACK_UPDATE);
        }

        public static void ApplyStoreUpdate(object data)
        {
            BroadcastReceiver.Instance.ReceiveMessageList(data);
        }

        /// <summary>
        /// Every order number is completed, even when its shop item is not found. A found item
        /// other than the yk_id item shows notice DT81 with the purchased amount. The yk_id item
        /// shows DT130 and refreshes the shop view when it is open.
        /// </summary>
        public static void ApplyRechargeItemUpdate(object data)
        {
            List<object> entries = data as List<object>;
            for (int count = entries.Count, index = 0; index < count; index++)
            {
                IDictionary entry = (IDictionary)entries[index];
                int itemId = Convert.ToInt32(entry["id"]);
                string orderNum = Convert.ToString(entry["order_num"]);
                ShopItem shopItem = CategoryManager.Instance.GetShopItem(itemId);
                PayOrderManager.Instance.CompleteOrder(orderNum);
                if (shopItem != null)
                {
                    if (itemId != ChatService.Instance.yk_id)
                    {
                        int amount = Convert.ToInt32(entry["amount"]);
                        string[] args = new string[] { string.Empty };
                        args[0] = amount.ToString();
                        NoticeMsg.Ins.CallNoticeMsg2Prefab("DT81", args, 0);
                    }
                    else
                    {
                        NoticeMsg.Ins.CallNoticeMsg1Prefab("DT130", 0);
                        if (xdShopMgr.Inst != null && xdShopMgr.inst.NowOpen)
                        {
                            xdShopMgr.inst.UpdataziyuanLb();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The parsed list is added only when it is non-empty.
        /// </summary>
        public static void ApplyMailListUpdate(object data)//加载推送的奖励信件
        {
            List<MailData> mails = DataLoader.Instance.ParseRewardMails(data);
            if (mails.Count > 0)
            {
                DataLoader.Instance.AddRewardMails(mails);
            }
        }

        public static void ApplyMailRewardUpdate(object data)
        {
            // Same pattern as ApplyMailListUpdate, but it goes through DataLoader's ParseMails and
            // AddMails.
            List<MailData> mails = DataLoader.Instance.ParseMails(data);
            if (mails.Count > 0)
            {
                DataLoader.Instance.AddMails(mails);
            }
        }

        /// <summary>
        /// This and the three friend handlers below pass the raw payload unchanged to the
        /// FriendManager method of the same name.
        /// </summary>
        public static void ApplyFriendInvite(object data)
        {
            FriendManager.Instance.ApplyFriendInvite(data);
        }

        public static void ApplyFriendAdd(object data)
        {
            FriendManager.Instance.ApplyFriendAdd(data);
        }

        public static void ApplyFriendDelete(object data)
        {
            FriendManager.Instance.ApplyFriendDelete(data);
        }

        public static void ApplyFriendStatus(object data)
        {
            FriendManager.Instance.ApplyFriendStatus(data);
        }

        /// <summary>
        /// This handler and the next four forward the raw payload to MainlineCallbacks.
        /// </summary>
        public static void ApplyLoginStatus(object data)
        {
            MainlineCallbacks.Instance.ApplyLogin(data);
        }

        public static void ApplyRechargeUpdate(object data)
        {
            MainlineCallbacks.Instance.ApplyRecharge(data);
        }

        public static void ApplyArenaRankUpdate(object data)
        {
            MainlineCallbacks.Instance.ApplyArenaRank(data);
        }

        public static void ApplyBattleFieldRank(object data)
        {
            MainlineCallbacks.Instance.ApplyBattleFieldRank(data);
        }

        public static void ApplySyncStr(object data)
        {
            MainlineCallbacks.Instance.ApplySyncStr(data);
        }

        /// <summary>
        /// The flag argument is not read. In the Unity editor, Application.Quit does not end play
        /// mode.
        /// </summary>
        public static void QuitApplication(bool unused)
        {
            UnityEngine.Application.Quit();
        }

        /// <summary>
        /// Passes the "troop" payload to BabyPackManager.LoadBabyData.
        /// </summary>
        public static void ApplyTroopUpdate(object data)
        {
            BabyPackManager.Instance.LoadBabyData(data);
        }

        /// <summary>
        /// Passes the "rechargeItem" payload to ChatService, separately from the "rc" path above.
        /// </summary>
        public static void ApplyRechargeItem(object data)
        {
            ChatService.Instance.ApplyRechargeItem(data);
        }

    }
}
