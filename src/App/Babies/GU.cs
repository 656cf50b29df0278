/*
 * Holds two singletons. The first drives the role-creation screen: it keeps the chosen job and
 * name in step with selRolePack's UI and sends the create request. The second maps an agility
 * value to a dodge rate through a fixed five-tier table. For creation, EnterCreateRole sets up the
 * UI and fills in a random name, ValidateRoleName checks the name typed into the UI, and
 * ConfirmCreateRole sends it. Dodge is summed tier by tier, with each tier's points counted at
 * that tier's own rate.
 */
using UnityEngine;
using System.Collections.Generic;
using Attributes;
using System;
using App.Inventory;
using BattleModel;
namespace App.Babies
{
    public class RoleCreator
    {
        private static RoleCreator instance = null;
        /// <summary>
        /// ConfirmCreateRole replaces JobKind.non with the shooter job before sending.
        /// </summary>
        public JobKind curSel;
        public string roleName;
        public string[] selRoleFBXName = new string[3];
        public List<HeroData2> list_createRole;
        public static RoleCreator Ins {
            get {
                if (instance == null)
                {
                    instance = new RoleCreator();
                }
                return instance;
            }
        }
        public RoleCreator()
        {
            list_createRole = new List<HeroData2>();
        }

        public void RefreshRoleName()
        {
            roleName = selRolePack.Ins.avatar_name.text;
        }

        public void SelectRole(JobKind i)
        {
            curSel = i;
            selRolePack.Ins.doSelRole(i);
        }

        /// <summary>
        /// Reads the name field first, then initialises the selection and its UI with the fighter
        /// job, and finally overwrites the name with a random one.
        /// </summary>
        public void EnterCreateRole()
        {
            this.RefreshRoleName();

            selRolePack.Ins.initSel();

            selRolePack.Ins.initSelUI(JobKind.JI_fighter);

            this.ApplyRandomName();
        }

        public void DestroyRoleSelection()
        {
            selRolePack.Ins.destroySel();
        }

        public string GenerateRandomName()
        {
            // TextFilter is initialised before the two generated parts are joined.
            TextFilter.Init();
            string strName = TextFilter.A() + TextFilter.a();

            return strName;
        }

        public void ApplyRandomName()
        {
            roleName = this.GenerateRandomName();
            selRolePack.Ins.avatar_name.text = roleName;
        }

        /// <summary>
        /// Reads the name from the UI. Returns -2 when it is longer than six characters, -1 when it
        /// is empty or contains banned words, -3 when CheckGlyphs rejects a character, and 0
        /// otherwise. Length is checked before emptiness.
        /// </summary>
        public int ValidateRoleName()
        {
            roleName = selRolePack.Ins.avatar_name.text;
            Debug.Log("create name: " + roleName);
            int name_len = roleName.Length;
            if (name_len > 6)
            {
                return -2;
            }
            if (roleName == string.Empty)
            {
                return -1;
            }
            if (TextFilter.A(roleName))
            {
                Debug.Log("create name have ban words");
                return -1;
            }
            char err;
            bool b_can_create = LocalizedStrings.Instance.CheckGlyphs(roleName, out err);
            if (!b_can_create)
            {
                return -3;
            }
            return 0;
        }

        public void ConfirmCreateRole()
        {
            if (curSel == JobKind.non)
            {
                curSel = JobKind.JI_shooter;
            }
            RequestApi.CreatePlayer(roleName, (int)curSel);
        }
    }

    /// <summary>
    /// One tier: each point from agileBegin to agileMaxValue adds one_agile_to_dodge.
    /// </summary>
    public class AgileLevel
    {
        public int agileBegin;
        public int agileMaxValue;
        public float one_agile_to_dodge;
    }

    public class AgileDodgeConfig
    {
        private static AgileDodgeConfig instance = null;
        public List<AgileLevel> list_agile_config = new List<AgileLevel>();
        public static AgileDodgeConfig Ins
        {
            get
            {
                if(instance == null)
                {
                    instance = new AgileDodgeConfig();
                    // The table is built only once, when the instance is first created.
                    instance.InitAgileConfig();
                }
                return instance;
            }
        }
        public void InitAgileConfig()
        {
            AgileLevel one = new AgileLevel();
            one.agileBegin = 0;
            one.agileMaxValue = 200;
            one.one_agile_to_dodge = 0.0005f;
            this.list_agile_config.Add(one);

            AgileLevel two = new AgileLevel();
            two.agileBegin = 201;
            two.agileMaxValue = 700;
            two.one_agile_to_dodge = 0.0002f;
            this.list_agile_config.Add(two);

            AgileLevel three = new AgileLevel();
            three.agileBegin = 701;
            three.agileMaxValue = 1700;
            three.one_agile_to_dodge = 0.0001f;
            this.list_agile_config.Add(three);

            AgileLevel four = new AgileLevel();
            four.agileBegin = 1701;
            four.agileMaxValue = 3700;
            four.one_agile_to_dodge = 0.00005f;
            this.list_agile_config.Add(four);

            AgileLevel five = new AgileLevel();
            five.agileBegin = 3701;
            five.agileMaxValue = 1000000;
            five.one_agile_to_dodge = 0.00002f;
            this.list_agile_config.Add(five);
        }
        //闪避百分比
        public float CalcDodgeRate(float agileValue)
        {
            //计算出在哪个阶段
            int level = 0;
            float DodgePercent = 0;
            // Finds the first tier whose max is at least the value. Past the last tier, the method
            // returns 0.
            foreach (AgileLevel level_config in this.list_agile_config)
            {
                if (level_config.agileMaxValue >= agileValue)
                {
                    break;
                }
                level++;
            }

            if (level >= this.list_agile_config.Count)
            {
                return 0;
            }
            //初始范围
            AgileLevel config_begin = this.list_agile_config[level];
            // For example, agility 500 falls in tier 1: (500 - 201) * 0.0002 = 0.0598, plus all of
            // tier 0, 200 * 0.0005 = 0.1, which gives 0.1598.
            float value_sizeValue = agileValue - config_begin.agileBegin;
            value_sizeValue = value_sizeValue * config_begin.one_agile_to_dodge;
            DodgePercent = DodgePercent + value_sizeValue;

            //先加上前面的所有的
            for (int i = 0; i < level; i++)
            {
                AgileLevel config = this.list_agile_config[i];
                // Each earlier tier counts in full, as its max minus its begin, times its rate.
                float value_oneLevelSize = (config.agileMaxValue - config.agileBegin) * config.one_agile_to_dodge;
                DodgePercent = DodgePercent + value_oneLevelSize;
            }
            return DodgePercent;
        }
    }
}
