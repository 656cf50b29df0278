/*
 * Keeps the pieces equipped on one heraldry and what they grant. Every add or remove rebuilds
 * list_prop by merging the pieces' properties through HeraldryEquipManager. Once the piece count
 * equals the manager's max_wenzhang_count, the skill is rebuilt from refData.skill_id at the
 * lowest piece quality. AddEquip and RemoveEquip also move the piece out of and back into the
 * backpack, while AddEquipAndSkill leaves the backpack untouched. refData must be set before any
 * method that builds a skill.
 */
using System.Collections.Generic;
using Equipment;
using App.Inventory;
using App.GameFlags;
using Attributes;
namespace AiOrders
{
    public class Heraldry : ItemEntry
    {
        public int quality;
        /// <summary>
        /// Skill level used by AddEquipAndSkill; RefreshSkill and RefreshSkillByQuality use the
        /// player's level instead.
        /// </summary>
        public int Level;
        public SkillData skill = null;//当前技能
        public List<EquipData> list_equip = new List<EquipData>();
        /// <summary>
        /// Replaced, not edited, on each UpdateProperties call.
        /// </summary>
        public List<PropertyEntry> list_prop = new List<PropertyEntry>();
        public HeraldrySet refData = null;
        public Heraldry()
        {

        }
        //initazation
        public void RefreshSkill()
        {
            int lvl = PlayerManager.Ins.theMe.lvl;
            // Builds the skill at quality 1 and closed, so it stays inactive until the heraldry is
            // full.
            skill = ServerSyncHandlers.CreateSkillById(refData.skill_id, 1, lvl);
            skill.isOpen = false;
        }
        //更新为当前技能等级
        public void SetLevel(int _lvl)
        {
            Level = _lvl;
            skill = ServerSyncHandlers.CreateSkillById(refData.skill_id, 1, _lvl);
            skill.isOpen = false;
        }
        public EquipData GetNothing()
        {
            return null;
        }
        /// <summary>
        /// Returns the first piece whose real_id equals the argument, or null when none does.
        /// </summary>
        public EquipData FindEquipByPartId(int uFuncType)
        {
            int len = list_equip.Count;
            for (int i = 0; i < len; i++)
            {
                EquipData x = list_equip[i];
                if (x.dataRef.real_id == uFuncType)
                {
                    return x;
                }
            }
            return null;
        }
        /// <summary>
        /// _idx is not read, and the result is always 0. Nothing rejects a piece already in the
        /// list, so adding it twice counts twice toward IsFull.
        /// </summary>
        public int AddEquip(EquipData _X, int _idx)
        {
            list_equip.Add(_X);
            _X.a(this);
            BackpackManager.Instance.RemoveEquip(_X);
            UpdateProperties();
            if (IsFull())
            {
                RefreshSkillByQuality();
            }
            return 0;
        }
        public void RefreshProperties()
        {
            UpdateProperties();
            if (IsFull())
            {
                RefreshSkillByQuality();
            }
        }
        public int AddEquipAndSkill(EquipData _X)
        {
            list_equip.Add(_X);
            UpdateProperties();
            if (IsFull())
            {
                int qlt = GetMinQuality();
                skill = ServerSyncHandlers.CreateSkillById(refData.skill_id, qlt, Level);
                UpdateProperties();
            }
            return 0;
        }
        public int GetSkillStub(int _pos)
        {

            return 0;
        }

        public int RemoveEquip(EquipData _X)
        {
            // Only closes the skill when the heraldry is no longer full; it is rebuilt on the next
            // fill.
            list_equip.Remove(_X);
            _X.C();
            BackpackManager.Instance.ReplaceEquip(_X);
            UpdateProperties();
            if (!IsFull() && skill != null)
            {
                skill.isOpen = false;
            }
            return 0;
        }
        //根据英灵神殿神器属性计算激活属性
        public int GetMinQuality()
        {
            int len = list_equip.Count;
            //如果还未装备(神器处于待激活状态),则默认为1
            if (len == 0)
            {
                return 1;
            }
            int bottomLvl = 6;
            //循环所有已经装备的神器
            for (int i = 0; i < len; i++)
            {
                EquipData c = list_equip[i];
                int qlt = c.dataRef.quality;
                if (qlt <= bottomLvl)
                {
                    bottomLvl = qlt;
                }
            }
            return bottomLvl;
        }
        //根据英灵神殿神器属性计算激活属性
        public void UpdateProperties()
        {
            list_prop = HeraldryEquipManager.Instance.getBaseProps_4array(list_equip);
        }
        public int RefreshSkillByQuality()
        {
            int lvl = PlayerManager.Ins.theMe.lvl;
            int qlt = GetMinQuality();
            skill = ServerSyncHandlers.CreateSkillById(refData.skill_id, qlt, lvl);
            UpdateProperties();
            return 0;
        }
        /// <summary>
        /// Uses exact equality, so a count above the maximum reports false.
        /// </summary>
        public bool IsFull()
        {
            int len = list_equip.Count;
            if (len == HeraldryEquipManager.Instance.max_wenzhang_count)
            {
                return true;
            }
            return false;
        }

    }
}
