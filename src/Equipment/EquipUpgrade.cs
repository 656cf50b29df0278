/*
 * Holds the static upgrade configuration and lookups for equipment, and computes upgrade costs and
 * property changes from them. EquipUpgradeTable is a lazily created singleton filled by loaders.
 * LoadWeights parses per-position and per-quality weights, AddUpgradeRule adds per-level coin
 * rules, and SetUpgradeResources fills a 6 by 5 grid of material lists indexed by position 1 to 6
 * and quality 1 to 5. EquipUpgradeInfo pairs an equipData with a level; it asks the table for coin
 * and material needs, or clones the data to compare property values at another level or quality.
 * EquipRepository is a singleton keyed store of equips, artifacts and heraldry sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using App.Inventory;
using Game.Core;

namespace Equipment
{
    /// <summary>
    /// Upgrade view of one piece of equipment: lvl is its level and data is the equipData it
    /// applies to.
    /// </summary>
    public class EquipUpgradeInfo
    {
        public int lvl;
        public equipData data;
        public string uuid;


        /// <summary>
        /// Writes the level to both the field and the data through setQLvl, so lvl and data's
        /// values stay in step afterwards.
        /// </summary>
        public void SetLevel(int lvl)
        {
            this.lvl = lvl;
            data.setQLvl(this.lvl);
        }

        /// <summary>
        /// Calls Release on data when present; a null data is skipped.
        /// </summary>
        public void ReleaseData()
        {
            if (data != null)
            {
                data.Release();
            }
        }
        //物品
        public List<item_up_need> GetUpgradeCosts()
        {
            // Returns one entry with itemID 1. Its count is the table's coin value for this
            // position, quality and level, multiplied by the level again. Example: a rule coin of
            // 100 with weights 1.5 and 2 gives 300 from GetUpgradeCoins, so at lvl 3 the count is
            // 900. A zero from the table, from a bad index or a missing rule, gives a zero count.
            List<item_up_need> list = new List<item_up_need>();
            item_up_need item = new item_up_need();
            item.itemCount = EquipUpgradeTable.Ins.GetUpgradeCoins(data.pos, data.quality, lvl);
            item.itemID = 1;
            item.itemCount = item.itemCount * lvl;

            list.Add(item);

            return list;
        }
        //获取下一等级资源
        public List<item_up_need> GetUpgradeResources()
        {
            // Returns the table's own list for this position and quality, not a copy, so changing
            // it alters the table. It is null when the position or quality is out of range.
            List<item_up_need> list = EquipUpgradeTable.Ins.GetUpgradeResourceList(data.pos, data.quality);
            return list;
        }
        //强化属性
        //Strength,Agile,Wit
        public List<PropertyChange> GetNextLevelProps()
        {
            // Builds up to five entries in a fixed order: prop1, prop2, strength, agility, wit. A
            // property is included when its type is not none, or, for the three stats, when its
            // value is above zero. cur_value comes from data and add_value from a clone raised to
            // lvl + 1, so add_value is the next-level value, not a difference.
            List<PropertyChange> list = new List<PropertyChange>();

            if ((int)data.prop_type1 != (int)RoleProperty.none)
            {
                // Cloning with Instantiate lets setQLvl run without changing data itself.
                equipData data_1 = (equipData)UnityEngine.Object.Instantiate((UnityEngine.Object)data);
                data_1.setQLvl(lvl + 1);
                PropertyChange p = new PropertyChange();
                p.prop_type = data.prop_type1;
                p.cur_value = data.prop1_value;
                p.add_value = data_1.prop1_value;
                list.Add(p);
            }


            if ((int)data.prop_type2 != (int)RoleProperty.none)
            {
                equipData data_2 = (equipData)UnityEngine.Object.Instantiate((UnityEngine.Object)data);
                data_2.setQLvl(lvl + 1);
                PropertyChange p = new PropertyChange();
                p.prop_type = data.prop_type2;
                p.cur_value = data.prop2_value;
                p.add_value = data_2.prop2_value;
                list.Add(p);
            }

            if (data.fStrength > 0)
            {
                equipData data_3 = (equipData)UnityEngine.Object.Instantiate((UnityEngine.Object)data);
                data_3.setQLvl(lvl + 1);
                PropertyChange p = new PropertyChange();
                p.prop_type = RoleProperty.epe_strength;
                p.cur_value = data.fStrength;
                p.add_value = data_3.fStrength;
                list.Add(p);
            }

            if (data.fAgile > 0)
            {
                equipData data_4 = (equipData)UnityEngine.Object.Instantiate((UnityEngine.Object)data);
                data_4.setQLvl(lvl + 1);
                PropertyChange p = new PropertyChange();
                p.prop_type = RoleProperty.epe_agile;
                p.cur_value = data.fAgile;
                p.add_value = data_4.fAgile;
                list.Add(p);
            }

            if (data.fWit > 0)
            {
                equipData data_5 = (equipData)UnityEngine.Object.Instantiate((UnityEngine.Object)data);
                data_5.setQLvl(lvl + 1);
                PropertyChange p = new PropertyChange();
                p.prop_type = RoleProperty.epe_wit;
                p.cur_value = data.fWit;
                p.add_value = data_5.fWit;
                list.Add(p);
            }
            return list;
        }

        public List<PropertyChange> GetQualityUpProps()
        {
            // Returns an empty list when quality_up_to_id is 0. Otherwise it pairs each present
            // property of data with the same slot on the target equip at the current lvl. Which
            // properties appear is decided by data, not by the target.
            List<PropertyChange> list = new List<PropertyChange>();

            if (data.quality_up_to_id == 0)
                return list;

            equipData nextQualityData = EquipRepository.Ins.GetEquip(data.quality_up_to_id);
            if (nextQualityData == null)
            {
                Debug.LogError("装备升品质错误");
                return list;
            }
            // The clone keeps setQLvl from changing the shared repository entry.
            nextQualityData = (equipData)UnityEngine.Object.Instantiate((UnityEngine.Object)nextQualityData);
            nextQualityData.setQLvl(lvl);
            if ((int)data.prop_type1 != (int)RoleProperty.none)
            {
                PropertyChange p = new PropertyChange();
                p.prop_type = data.prop_type1;
                p.cur_value = data.prop1_value;
                p.add_value = nextQualityData.prop1_value;
                list.Add(p);
            }


            if ((int)data.prop_type2 != (int)RoleProperty.none)
            {
                PropertyChange p = new PropertyChange();
                p.prop_type = data.prop_type2;
                p.cur_value = data.prop2_value;
                p.add_value = nextQualityData.prop2_value;
                list.Add(p);
            }

            if (data.fStrength > 0)
            {
                PropertyChange p = new PropertyChange();
                p.prop_type = RoleProperty.epe_strength;
                p.cur_value = data.fStrength;
                p.add_value = nextQualityData.fStrength;
                list.Add(p);
            }

            if (data.fAgile > 0)
            {
                PropertyChange p = new PropertyChange();
                p.prop_type = RoleProperty.epe_agile;
                p.cur_value = data.fAgile;
                p.add_value = nextQualityData.fAgile;
                list.Add(p);
            }

            if (data.fWit > 0)
            {
                PropertyChange p = new PropertyChange();
                p.prop_type = RoleProperty.epe_wit;
                p.cur_value = data.fWit;
                p.add_value = nextQualityData.fWit;
                list.Add(p);
            }
            return list;
        }

        public List<PropertyChange> GetCurrentProps()
        {
            // Same selection and order as GetNextLevelProps, but only cur_value is set; add_value
            // keeps its default.
            List<PropertyChange> list = new List<PropertyChange>();
            if ((int)data.prop_type1 != (int)RoleProperty.none)
            {
                PropertyChange p = new PropertyChange();
                p.prop_type = data.prop_type1;
                p.cur_value = data.prop1_value;
                list.Add(p);
            }


            if ((int)data.prop_type2 != (int)RoleProperty.none)
            {
                PropertyChange p = new PropertyChange();
                p.prop_type = data.prop_type2;
                p.cur_value = data.prop2_value;
                list.Add(p);
            }

            if (data.fStrength > 0)
            {
                PropertyChange p = new PropertyChange();
                p.prop_type = RoleProperty.epe_strength;
                p.cur_value = data.fStrength;
                list.Add(p);
            }

            if (data.fAgile > 0)
            {
                PropertyChange p = new PropertyChange();
                p.prop_type = RoleProperty.epe_agile;
                p.cur_value = data.fAgile;
                list.Add(p);
            }

            if (data.fWit > 0)
            {
                PropertyChange p = new PropertyChange();
                p.prop_type = RoleProperty.epe_wit;
                p.cur_value = data.fWit;
                list.Add(p);
            }
            return list;
        }
    }

    /// <summary>
    /// Upgrade configuration; arrays are indexed by position minus one and quality minus one.
    /// </summary>
    public class EquipUpgradeTable
    {
        private static EquipUpgradeTable _Ins = null;
        public string equip_wight_type;

        public string equip_wight_qua;

        /// <summary>
        /// Filled by LoadWeights; list_type has seven slots, but only the first six are written.
        /// </summary>
        public float[] list_type;
        public float[] list_qua;

        /// <summary>
        /// Rows are positions 1 to 6 and columns are qualities 1 to 5, each stored at its value
        /// minus one; list_upgrade_res uses the same layout.
        /// </summary>
        private int[,] power_list = new int[6, 5];

        private UpgradeResourceSet[,] list_upgrade_res = new UpgradeResourceSet[6, 5];
        /// <summary>
        /// Coin rules in insertion order; FindUpgradeRule returns the first whose lvl matches.
        /// </summary>
        List<UpgradeCostRule> lvlCoin = new List<UpgradeCostRule>();

        public static EquipUpgradeTable Ins
        {
            get
            {
                if (_Ins == null)
                {
                    _Ins = new EquipUpgradeTable();
                }
                return _Ins;
            }
        }

        /// <summary>
        /// Must run after equip_wight_type and equip_wight_qua are set and before GetUpgradeCoins,
        /// which reads both arrays. Each string must hold exactly six comma-separated numbers,
        /// parsed with the invariant culture; for example, 1,1,1.5,1,1,2 fills slots 0 to 5. Any
        /// other count logs an error and leaves that array at zeros. A non-numeric entry makes
        /// float.Parse throw.
        /// </summary>
        public void LoadWeights()
        {
            list_type = new float[7];
            list_qua = new float[6];

            string[] list_str1 = equip_wight_type.Split(',');
            if (list_str1.Length == 6)
            {
                for (int index_Type = 0; index_Type < list_str1.Length; ++index_Type)
                {
                    list_type[index_Type] = float.Parse(list_str1[index_Type], System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            else
            {
                Debug.LogError("装备权重表配置错误");
            }


            string[] list_str2 = equip_wight_qua.Split(',');
            if (list_str2.Length == 6)
            {
                for (int index_Type = 0; index_Type < list_str2.Length; ++index_Type)
                {
                    list_qua[index_Type] = float.Parse(list_str2[index_Type], System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            else
            {
                Debug.LogError("装备权重表配置错误");
            }
        }

        /// <summary>
        /// 添加等级金币配置
        /// </summary>
        /// <param name="evulvlup"></param>
        /// <returns>返回配置数量</returns>
        public int AddUpgradeRule(UpgradeCostRule evulvlup)
        {
            // No duplicate check. A second rule with the same lvl is stored but never found,
            // because lookup stops at the first match.
            lvlCoin.Add(evulvlup);
            return lvlCoin.Count;
        }
        /// <summary>
        /// 根据等级获取装备等级金币
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public UpgradeCostRule FindUpgradeRule(int index)
        {
            foreach (UpgradeCostRule a in lvlCoin)
            {
                if (index == a.lvl)
                {
                    return a;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取升级所需金币
        /// </summary>
        /// <param name="evutype"></param>
        /// <param name="q"></param>
        /// <returns></returns>
        public int GetUpgradeCoins(QualityConfig.EquipPos evutype, QualityConfig.QualityLevel q, int qLvl)
        {
            // Position and quality are checked to 1..6 and 1..5, then shifted to zero-based
            // indices. The result is coin times both weights, truncated to int: coin 100 with
            // weights 1.5 and 2 gives 300. Returns 0 for an invalid index, or for a level with no
            // rule, which also logs an error.
            if (this.IsValidIndex(evutype, q))
            {
                int indextype = (int)(evutype - 1);
                int index = (int)(q - 1);
                UpgradeCostRule csData = FindUpgradeRule(qLvl);
                float f1 = list_type[indextype];
                float f2 = list_qua[index];
                if (csData == null)
                {
                    Debug.LogError("装备升级需要金币配置错误");
                    return 0;
                }
                int getResult = (int)(csData.coin * f1 * f2);
                return getResult;
            }
            return 0;
        }

        public List<item_up_need> GetUpgradeResourceList(QualityConfig.EquipPos evutype, QualityConfig.QualityLevel q)
        {
            if (this.IsValidIndex(evutype, q))
            {
                int indextype = (int)evutype;
                int index = (int)q;
                // The slot must have been filled by SetUpgradeResources for this position and
                // quality.
                UpgradeResourceSet crData = list_upgrade_res[indextype - 1, index - 1];
                return crData.list_res;
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// 配置数据
        /// </summary>
        /// <param name="c"></param>
        /// <param name="q"></param>
        /// <param name="wight"></param>
        public void SetUpgradeCoins(int c, int q, int wight)
        {
            // An out-of-range c or q logs an error and stores nothing; otherwise the value goes
            // into power_list at the zero-based slot.
            if (c <= 0 || c > 6)
            {
                Debug.LogError("读取装备升级配置错误...");
                return;
            }
            if (q <= 0 || q > 5)
            {
                Debug.LogError("读取装备升级配置错误...");
                return;
            }
            power_list[c - 1, q - 1] = wight;
        }


        /// <summary>
        ///  升级资源
        /// </summary>
        /// <param name="c"></param>
        /// <param name="q"></param>
        /// <param name="order1"></param>
        /// <param name="order2"></param>
        /// <param name="order3"></param>
        /// <param name="order4"></param>
        /// <param name="order5"></param>
        public void SetUpgradeResources(int c, int q, string order1, string order2, string order3, string order4, string order5)
        {
            // Validates like SetUpgradeCoins, then builds a fresh set from up to five orders and
            // replaces the slot whole, so a later call for the same c and q discards the earlier
            // list.
            if (c <= 0 || c > 6)
            {
                Debug.LogError("读取装备品质配置错误...");
                return;
            }
            if (q <= 0 || q > 5)
            {
                Debug.LogError("读取装备品质配置错误...");
                return;
            }
            UpgradeResourceSet crData = new UpgradeResourceSet();

            // Orders that do not parse to an item are skipped, so the set may hold fewer than five
            // entries, or none.
            item_up_need item = this.ParseResource(order1);
            if (item != null)
            {
                crData.list_res.Add(item);
            }

            item = this.ParseResource(order2);
            if (item != null)
            {
                crData.list_res.Add(item);
            }

            item = this.ParseResource(order3);
            if (item != null)
            {
                crData.list_res.Add(item);
            }

            item = this.ParseResource(order4);
            if (item != null)
            {
                crData.list_res.Add(item);
            }

            item = this.ParseResource(order5);
            if (item != null)
            {
                crData.list_res.Add(item);
            }

            list_upgrade_res[c - 1, q - 1] = crData;
        }

        /// <summary>
        /// 获取物品
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        private item_up_need ParseResource(string order)
        {
            // Expects exactly one comma: 1001,5 gives itemID 1001 and count 5, while an empty
            // string or three parts gives null. Non-integer parts make int.Parse throw.
            item_up_need onItem = null;
            string[] itemStr = order.Split(',');
            if (itemStr.Length == 2)
            {
                onItem = new item_up_need();
                onItem.itemID = int.Parse(itemStr[0]);
                onItem.itemCount = int.Parse(itemStr[1]);
            }
            return onItem;
        }

        private bool IsValidIndex(QualityConfig.EquipPos evutype, QualityConfig.QualityLevel q)
        {
            // These bounds match the 6 by 5 arrays after the minus-one shift.
            int indextype = (int)evutype;
            int index = (int)q;
            if (indextype <= 0 || indextype > 6)
            {
                return false;
            }
            if (index <= 0 || index > 5)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Material list for one position and quality slot.
    /// </summary>
    public class UpgradeResourceSet
    {
        public List<item_up_need> list_res = new List<item_up_need>();
    }

    public class ResourceRequirement
    {
        public int resource_id;
        public int count;

        public RuneConfig res;
    }

    /// <summary>
    /// Coin rule for one level; FindUpgradeRule matches on lvl and GetUpgradeCoins scales coin.
    /// </summary>
    public class UpgradeCostRule
    {
        public int lvl;
        public int coin;
        public int type;
        public int qua;
    }

    /// <summary>
    /// Lazily created singleton store for equip, artifact and heraldry definitions, each keyed by
    /// id.
    /// </summary>
    public class EquipRepository
    {
        private static EquipRepository _Ins = null;

        //装备池
        private Dictionary<int, equipData> _dic_equip;
        private Dictionary<int, Artifact> _dic_artifacts = new Dictionary<int, Artifact>();
        public Dictionary<int, HeraldrySet> dic_heraldrys = new Dictionary<int, HeraldrySet>();


        public EquipRepository()
        {
            _dic_equip = new Dictionary<int, equipData>();
        }
        public static EquipRepository Ins
        {
            get
            {
                //单态创建类
                if (_Ins == null)
                {
                    _Ins = new EquipRepository();
                }
                return _Ins;
            }
        }
        /// <summary>
        /// 检查装备是否重复，插入装备数据
        /// </summary>
        /// <param name="equip">装备数据</param>
        /// <returns></returns>
        public int AddEquip(equipData equip)
        {
            // A duplicate id is rejected with -1 and the first entry is kept; success returns 0.
            if (_dic_equip.ContainsKey(equip.id) == true)
            {
                Debug.Log("error..... dic_equip");
                return -1;
            }
            _dic_equip.Add(equip.id, equip);
            return 0;

        }
        /// <summary>
        /// 检查装备是否存在，获取装备数据
        /// </summary>
        /// <param name="id">装备id</param>
        /// <returns></returns>
        public equipData GetEquip(int id)
        {
            // Unlike the artifact and heraldry getters, a missing id throws System.Exception
            // rather than returning null.
            equipData data = null;
            _dic_equip.TryGetValue(id, out data);
            if (data == null)
                throw (new System.Exception("equip not find"));
            return data;
        }

        /// <summary>
        /// 插入神器资源
        /// </summary>
        /// <param name="artifacts"></param>
        /// <returns></returns>
        public int AddArtifact(Artifact artifacts)
        {
            // A duplicate id logs an error and returns -1 without calling A. Otherwise A runs
            // before insertion and the new artifact count is returned.
            if (_dic_artifacts.ContainsKey(artifacts.id))
            {
                Debug.LogError("重复神器资源 ：" + artifacts.id);
                return -1;
            }
            artifacts.A();
            _dic_artifacts.Add(artifacts.id, artifacts);
            return _dic_artifacts.Count;
        }
        /// <summary>
        /// 根据ID获取神器资源
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Artifact GetArtifact(int id)
        {
            Artifact artifact = null;
            _dic_artifacts.TryGetValue(id, out artifact);
            if (artifact == null)
            {
                Debug.LogError("未找到神器资源： " + id);
                return null;
            }
            return artifact;
        }
        /// <summary>
        /// 通过real_id和品质取得神器资源
        /// </summary>
        /// <param name="real"></param>
        /// <param name="quality"></param>
        /// <returns></returns>
        public Artifact FindArtifact(int real, int quality)
        {
            // Linear scan for an entry matching both real_id and quality. If several match, the
            // one returned depends on Dictionary enumeration order; null when none match.
            foreach (var item in _dic_artifacts)
            {
                Artifact artifact = item.Value;
                if (artifact.real_id == real && quality == artifact.quality)
                {
                    return artifact;
                }
            }
            return null;
        }
        /// <summary>
        /// 插入纹章资源
        /// </summary>
        /// <param name="heraldry"></param>
        /// <returns></returns>

        public int AddHeraldry(HeraldrySet heraldry)
        {
            // A duplicate returns -1 without calling init. A new set is initialised before it is
            // stored, and success returns 0.
            if (dic_heraldrys.ContainsKey(heraldry.id))
            {
                Debug.LogError("重复纹章资源 ：" + heraldry.id);
                return -1;
            }
            heraldry.init();
            dic_heraldrys.Add(heraldry.id, heraldry);
            return 0;
        }
        /// <summary>
        /// 根据ID获取纹章资源
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public HeraldrySet GetHeraldry(int id)
        {
            // A missing id logs an error and returns null.
            HeraldrySet data = null;
            dic_heraldrys.TryGetValue(id, out data);
            if (data == null)
            {
                Debug.LogError("未找到纹章套装描述： " + id);
                return null;
            }
            return data;
        }

        /// <summary>
        /// Alias of Ins.
        /// </summary>
        public static EquipRepository Instance { get { return Ins; } }
    }
}
