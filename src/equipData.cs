/*
 * Holds one equipment definition as a Unity asset and turns its comma-separated text fields into
 * usable numbers. initEquipData splits the icon into atlas and sprite names, reads a base, quality
 * modifier and level modifier for each of four attributes and two extra properties, and builds the
 * quality-up material list. setQLvl then combines those triples with an enhancement level into the
 * final values, so it gives meaningful results only after initEquipData has filled the modifiers.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class item_up_need
{
    public int    itemID;
    public int    itemCount;

}
public class equipData:ScriptableObject
{
    public int                          id;
    public Equipment.QualityConfig.QualityLevel                  quality;
    public Equipment.QualityConfig.EquipPos					pos;				//	装备槽
    public int                          slot1;          // 钻石槽1个数
    public int                          slot2;          // 钻石槽2个数

    public string                       name;           // 装备名称    
    public string                       fbxName;                // 装备模型 
    public string                       icon;                   // icon
    public string                       strStamina;             // 加成参数
    public string                       strStrength;
    public string                       strAgile;
    public string                       strWit;

    /// <summary>
    /// Filled by initEquipData from icon, and set to empty when icon is not in atlas,sprite form.
    /// </summary>
    public string                       icon_spriteName;
    public string                       icon_atlas;

    public float                        fStamina;               // 计算处理后的加成值
    public float                        stamina_base;
    public float                        stamina_qModify;
    public float                        stamina_lvlModify;

    public float                        fStrength;
    public float                        strength_base;
    public float                        strength_qModify;
    public float                        strength_lvlModify;

    public float                        fAgile;
    public float                        agile_base;
    public float                        agile_qModify;
    public float                        agile_lvlModify;

    public float                        fWit;
    public float                        wit_base;
    public float                        wit_qModify;
    public float                        wit_lvlModify;

    public Game.Core.RoleProperty             prop_type1;             // 属性1
    public string                       str_prop1_param;
    public Game.Core.RoleProperty             prop_type2;             // 属性2     
    public string                       str_prop2_param;
    // 计算处理后的属性值
    public float                        prop1_value;
    public float                        prop1_base;
    public float                        prop1_qModify;
    public float                        prop1_lvlModify;

    public float                        prop2_value;
    public float                        prop2_base;
    public float                        prop2_qModify;
    public float                        prop2_lvlModify;

    public float                        lvl_coin;               // 价值系数
    public string                       str_q_up_item1;
    public string                       str_q_up_item2;
    public string                       str_q_up_item3;

    public int                          equip_type = 0;
    public List<AiOrders.MaterialNeed>            list_up_need = new List<AiOrders.MaterialNeed>();
    public List<AiOrders.PropEntry>     list_prop = new List<AiOrders.PropEntry>();

    /// <summary>
    /// Filled by initEquipData with up to three entries, in the order str_q_up_item1 to
    /// str_q_up_item3; a string that does not split into exactly two parts adds no entry.
    /// </summary>
    public List<item_up_need>    list_quality_need;

    public int                          quality_up_to_id;
    public int                          lvl_limit;              // 强化总等级上限

    // 强化需要          
    public string                       lvlup_coin;
    public string                       lvlup_item;

    public float                        lvl_per;
    public string                       proptype;
    //////////////////////////////////////////////////////////////////////////
	//decode 装备前端数据处理
    //////////////////////////////////////////////////////////////////////////
	public equipData()
	{
		// Created here so that initEquipData can append to it without a null check.
		list_quality_need = new List<item_up_need>();
	}
    public void Release()
    {
        // Hands this instance to Unity's Object.Destroy, so references to it should not be used
        // afterwards.
        Object.Destroy(this);
    }
    /// <summary>
    /// Recomputes the six final values from the parsed triples for the given enhancement level. The
    /// quality factor qlvl is fixed at 1, so each attribute is base + qModify + lvlModify * level;
    /// for example, stamina params 10,2,1.5 at level 4 give 10 + 2 + 6 = 18.
    /// </summary>
    public void setQLvl(int level)
    {
        #region 加成数据计算处理
        int qlvl = 1;
        int lvl = level;
        fStamina = stamina_base + stamina_qModify * qlvl + lvl*stamina_lvlModify;

        fStrength = strength_base + strength_qModify * qlvl + strength_lvlModify * lvl;

        fAgile = agile_base + agile_qModify * qlvl + agile_lvlModify * lvl;

        fWit = wit_base + wit_qModify * qlvl + wit_lvlModify * lvl;

        // The two extra properties also multiply the level term by qlvl, and with qlvl at 1 this
        // gives the same form as the attributes.
        prop1_value = prop1_base + prop1_qModify * qlvl + prop1_lvlModify*lvl*qlvl;

        prop2_value = prop2_base + prop2_qModify * qlvl + prop2_lvlModify * lvl* qlvl;
        #endregion
    }
    /// <summary>
    /// Parses the raw string fields after loading. Every string field read here must be non-null,
    /// because Split is called on each one, and a number that float.Parse or int.Parse cannot read
    /// throws and stops the rest of the parsing.
    /// </summary>
    public void initEquipData()
    {
        // The icon string is expected as atlas,sprite; any other part count, including a missing
        // comma, clears both names and logs an error instead of throwing.
        string[] icons = icon.Split(',');
        if (icons.Length == 2)
        {
            icon_atlas = icons[0];
            icon_spriteName = icons[1];
        }
        else
        {
            icon_atlas = string.Empty;
            icon_spriteName = string.Empty;
            Debug.LogError("装备图标不对.....");
        }

        #region 加成数据初始化

        // Each triple is base, quality modifier and level modifier, parsed with the invariant
        // culture so that a dot is always the decimal separator. A string without exactly three
        // parts, such as 1,2 or 1,2,3,4, leaves the previous values in place, which are zero by
        // default.
        string[] prop1_params = str_prop1_param.Split(',');
        if (prop1_params.Length == 3)
        {
            prop1_base = float.Parse(prop1_params[0], System.Globalization.CultureInfo.InvariantCulture);
            prop1_qModify = float.Parse(prop1_params[1], System.Globalization.CultureInfo.InvariantCulture);
            prop1_lvlModify = float.Parse(prop1_params[2], System.Globalization.CultureInfo.InvariantCulture);
        }

        string[] prop2_params = str_prop2_param.Split(',');
        if (prop2_params.Length == 3)
        {
            prop2_base = float.Parse(prop2_params[0], System.Globalization.CultureInfo.InvariantCulture);
            prop2_qModify = float.Parse(prop2_params[1], System.Globalization.CultureInfo.InvariantCulture);
            prop2_lvlModify = float.Parse(prop2_params[2], System.Globalization.CultureInfo.InvariantCulture);
        }

        // The four attributes use the same three-part format and rules as the two properties
        // above.
        string[] stamina_params = strStamina.Split(',');
        if (stamina_params.Length == 3)
        {
            stamina_base = float.Parse(stamina_params[0], System.Globalization.CultureInfo.InvariantCulture);
            stamina_qModify = float.Parse(stamina_params[1], System.Globalization.CultureInfo.InvariantCulture);
            stamina_lvlModify = float.Parse(stamina_params[2], System.Globalization.CultureInfo.InvariantCulture);
        }

        string[] strength_params = strStrength.Split(',');
        if (strength_params.Length == 3)
        {
            strength_base = float.Parse(strength_params[0], System.Globalization.CultureInfo.InvariantCulture);
            strength_qModify = float.Parse(strength_params[1], System.Globalization.CultureInfo.InvariantCulture);
            strength_lvlModify = float.Parse(strength_params[2], System.Globalization.CultureInfo.InvariantCulture);
        }
        string[] agile_params = strAgile.Split(',');
        if (agile_params.Length == 3)
        {
            agile_base = float.Parse(agile_params[0], System.Globalization.CultureInfo.InvariantCulture);
            agile_qModify = float.Parse(agile_params[1], System.Globalization.CultureInfo.InvariantCulture);
            agile_lvlModify = float.Parse(agile_params[2], System.Globalization.CultureInfo.InvariantCulture);
        }
        string[] wit_params = strWit.Split(',');
        if (wit_params.Length == 3)
        {
            wit_base = float.Parse(wit_params[0], System.Globalization.CultureInfo.InvariantCulture);
            wit_qModify = float.Parse(wit_params[1], System.Globalization.CultureInfo.InvariantCulture);
            wit_lvlModify = float.Parse(wit_params[2], System.Globalization.CultureInfo.InvariantCulture);
        }
        #endregion
        #region 解析升品材料表
        // Quality-up materials are id,count pairs parsed with int.Parse. The list is not cleared
        // first, so calling this method again appends the same entries a second time.
        string[] s_q_qUpItem = str_q_up_item1.Split(',');
        if (s_q_qUpItem.Length == 2)
        {
            item_up_need item = new item_up_need();
            item.itemID = int.Parse(s_q_qUpItem[0]);
            item.itemCount = int.Parse(s_q_qUpItem[1]);
            list_quality_need.Add(item);
        }
        string[] s_q_qUpCoin = str_q_up_item2.Split(',');
        if (s_q_qUpCoin.Length == 2)
        {
            item_up_need item = new item_up_need();
            item.itemID = int.Parse(s_q_qUpCoin[0]);
            item.itemCount = int.Parse(s_q_qUpCoin[1]);
            list_quality_need.Add(item);
        }
        string[] s_q_qUpMat = str_q_up_item3.Split(',');
        if (s_q_qUpMat.Length == 2)
        {
            item_up_need item = new item_up_need();
            item.itemID = int.Parse(s_q_qUpMat[0]);
            item.itemCount = int.Parse(s_q_qUpMat[1]);
            list_quality_need.Add(item);
        }
        #endregion
    }
}
