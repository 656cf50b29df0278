/*
 * Represents one row of the role table together with the live stats derived from it. b parses the
 * string columns: icon becomes an atlas and a sprite name, and the growth stats ("base,per-level")
 * fill PropPair and int fields. ResetProps then copies the base values into the current-stat
 * fields. A() returns a copy with its own PropPair objects, so per-hero changes leave the table
 * row alone. Empty or unparsable numbers read as 0.
 */
global using BabyProp = App.Babies.HeroData2;

using System;
using Attributes;

namespace App.Babies
{
    /// 角色配置(role表一行)及按等级/品质算出的属性
    public class HeroData2
    {
        public class PropPair
        {
            public float pBase;
            public float pQuaAdd;
        }

        public float ID;
        public string Name;
        public string str_normalAttack;
        public string str_magicattack;
        public string str_phyDefense;
        public string str_magicDefense;
        public string str_life;
        public string s_lifeRec;
        public float fStrength;
        public float strengthAdd;
        public float fAgile;
        public float agileAdd;
        public float fWit;
        public float witAdd;
        public float fStamina;
        public float staminaAdd;
        public string s_att_speed;
        public string s_move_speed;
        public string s_att_range;
        public float guardRange;
        public float seeRange;
        public string s_critProb;
        public string s_critValue;
        public string s_dodgeProb;
        public string s_phyDefense_strike;
        public string s_magicDefense_strike;
        public float shield;
        public string s_CDReduce;
        public int quality;
        public float exp;
        public AttackType attack_type;
        public RangeKind rat;
        public HeroStatKind hero_type;
        public string fbxName;
        public int real_id;
        public string icon;
        public int ai_level;
        public RoleType role_type;
        public float realDefense;
        public string upgrageCfg;
        public int hero_career;
        public string music_cfg;
        public string health_recvpre;
        public int star;
        public int race;
        public float MagicShield;
        public string describe;
        public string s_hujiao;
        public string BGdescribe;
        public float damage_reduction;
        public string s_teancity;

        // 解析后的数据
        public string icon_atlas = string.Empty;
        public string icon_spriteName = string.Empty;
        public PropPair p_attack = new PropPair();
        public PropPair p_magicAttack = new PropPair();
        public PropPair p_phyDefance = new PropPair();
        public PropPair p_magicDefance = new PropPair();
        public PropPair p_life = new PropPair();
        /// <summary>
        /// Int copies truncated from the PropPairs; for example "120.7,8.5" gives 120 and 8.
        /// </summary>
        public int base_normalAttack, lvl_normailAttack;
        public int base_magicattack, lvl_magicattack;
        public int base_phyDefense, lvl_phyDefense;
        public int base_magicDefense, lvl_magicDefense;
        public int base_life, lvl_life;

        // 当前属性
        public float normalAttack;
        public float skillAttack;
        public float phyDefense;
        public float magicDefense;
        public float life;
        public float lifeRec;
        public float attackSpeed;
        public float moveSpeed;
        public float attackRange;
        public float critProb;
        public float critValue;
        public float dodgeProb;
        public float phyDefense_strike;
        public float magicDefense_strike;
        public float CDReduce;
        public float teancity;
        public float lifeGet;
        public float magic;

        /// 复制一份(配置表里的原数据不被改动)
        public HeroData2 A()
        {
            // MemberwiseClone would leave the copy sharing the PropPair objects, so each one is
            // replaced with a fresh copy.
            HeroData2 ret = (HeroData2)MemberwiseClone();
            ret.p_attack = Copy(p_attack);
            ret.p_magicAttack = Copy(p_magicAttack);
            ret.p_phyDefance = Copy(p_phyDefance);
            ret.p_magicDefance = Copy(p_magicDefance);
            ret.p_life = Copy(p_life);
            return ret;
        }

        static PropPair Copy(PropPair p)
        {
            PropPair ret = new PropPair();
            ret.pBase = p.pBase;
            ret.pQuaAdd = p.pQuaAdd;
            return ret;
        }

        /// 解析字符串配置: 成长属性为 "基础值,每级成长", 其它为数值
        public void b()
        {
            if (!string.IsNullOrEmpty(icon))
            {
                // Applied only when there are exactly two parts; otherwise atlas and sprite keep
                // their earlier values, which are empty by default.
                string[] arr = icon.Split(',');
                if (arr.Length == 2)
                {
                    icon_atlas = arr[0];
                    icon_spriteName = arr[1];
                }
            }
            ParseGrow(str_normalAttack, p_attack, out base_normalAttack, out lvl_normailAttack);
            ParseGrow(str_magicattack, p_magicAttack, out base_magicattack, out lvl_magicattack);
            ParseGrow(str_phyDefense, p_phyDefance, out base_phyDefense, out lvl_phyDefense);
            ParseGrow(str_magicDefense, p_magicDefance, out base_magicDefense, out lvl_magicDefense);
            ParseGrow(str_life, p_life, out base_life, out lvl_life);
            // Runs last so that the current stats match the bases just parsed.
            ResetProps();
        }

        /// 属性恢复为配置的基础值
        public void ResetProps()
        {
            // Only the base part is used here; per-level growth is not applied. skillAttack starts
            // from the magic attack base.
            normalAttack = p_attack.pBase;
            skillAttack = p_magicAttack.pBase;
            phyDefense = p_phyDefance.pBase;
            magicDefense = p_magicDefance.pBase;
            life = p_life.pBase;
            // Num reads only the first comma part, so "5,1" gives 5.
            lifeRec = Num(s_lifeRec);
            attackSpeed = Num(s_att_speed);
            moveSpeed = Num(s_move_speed);
            attackRange = Num(s_att_range);
            critProb = Num(s_critProb);
            critValue = Num(s_critValue);
            dodgeProb = Num(s_dodgeProb);
            phyDefense_strike = Num(s_phyDefense_strike);
            magicDefense_strike = Num(s_magicDefense_strike);
            CDReduce = Num(s_CDReduce);
            teancity = Num(s_teancity);
        }

        public void ApplyQuality(int q)
        {
            // Only records the quality; stats are not recomputed here.
            quality = q;
        }

        static void ParseGrow(string s, PropPair p, out int baseValue, out int lvlValue)
        {
            // Zeroed first so that an empty string gives 0,0 instead of stale values.
            p.pBase = 0;
            p.pQuaAdd = 0;
            if (!string.IsNullOrEmpty(s))
            {
                string[] arr = s.Split(',');
                // Parts beyond the second are ignored.
                p.pBase = Num(arr[0]);
                if (arr.Length > 1)
                {
                    p.pQuaAdd = Num(arr[1]);
                }
            }
            baseValue = (int)p.pBase;
            lvlValue = (int)p.pQuaAdd;
        }

        static float Num(string s)
        {
            float f = 0;
            if (!string.IsNullOrEmpty(s))
            {
                // With invariant culture, "." is always the decimal point whatever the device
                // locale. A failed TryParse leaves f at 0.
                float.TryParse(s.Split(',')[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f);
            }
            return f;
        }
    }
}
