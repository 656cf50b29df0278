/*
 * Looks up inputs for skill upgrade costs in the SkillLvlUpCfgMag singleton. b wraps one level's
 * base coin value in a Gq row, and A and a read the type weight and the quality weight by index.
 * The class does not multiply these values itself. The instance is created the first time Ins is
 * read.
 */
using System;
using App.GameFlags;

namespace App.Babies
{
    // 技能升级花费: 每级基础花费 × 技能类型权重 × 技能品质权重 (表 skill_level_up_need / skill_weight)
    public class GQ
    {
        static GQ ins;
        public static GQ Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = new GQ();
                }
                return ins;
            }
        }

        /// <summary>
        /// Returns null when dic_lvl_coin has no entry for the level, so callers must check for
        /// null. Otherwise the new row's baseMerit holds that level's coin value.
        /// </summary>
        public Gq b(int lvl)
        {
            int coin;
            if (!SkillLvlUpCfgMag.Ins.dic_lvl_coin.TryGetValue(lvl, out coin))
            {
                return null;
            }
            Gq row = new Gq();
            row.baseMerit = coin;
            return row;
        }

        // 类型权重, 下标从0开始
        public float A(int typeIdx)
        {
            return SkillLvlUpCfgMag.Ins.list_type[typeIdx];
        }

        // 品质权重, 品质从1开始
        public float a(int quality)
        {
            // Quality is 1-based, so quality 1 reads list_qua[0]. Quality 0, or a value above the
            // list's length, goes out of range.
            return SkillLvlUpCfgMag.Ins.list_qua[quality - 1];
        }
    }
}
