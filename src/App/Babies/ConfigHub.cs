/*
 * Keeps one config object per id in a lazily created instance. A(int) makes the config class for
 * an id, and A(ConfigBase) stores a config under its own id. Once all configs are stored, A() runs
 * init on each; a and Find return the stored object, or null if there is none.
 */
using System.Collections.Generic;
using App.ServerConfig;
using Game.Core;

namespace App.Babies
{
    /// mixed_config 表: 按id保存各个配置, 全部表读完后解析
    public class ConfigHub
    {
        static ConfigHub ins;
        public static ConfigHub Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = new ConfigHub();
                }
                return ins;
            }
        }

        Dictionary<int, ConfigBase> dic_config = new Dictionary<int, ConfigBase>();

        /// 按id创建对应的配置类, 不认识的id返回null
        public ConfigBase A(int id)
        {
            switch (id)
            {
                case 1: return new TrialConfig();
                case 2: return new SlotLimitConfig();
                case 3: return new RewardConfig();
                case 4: return new AreaRewardConfig();
                case 5: return new ComboRewardConfig();
                case 6: return new VersionConfig();
                case 7: return new ShopConfig();
                case 8: return new SoulConfig();
                case 9: return new HangingOverConfig();
                case 10: return new CategoryConfig();
                case 11: return new SlotConfig();
                case 12: return new MapConfig();
                case 13: return new PointConfig();
                case 14: return new WeeklySummonConfig();
                case 15: return new ArmyConfig();
                case 19: return new UnionConfig();
            }
            // Ids with no case, such as 0 or 16 to 18, give null.
            return null;
        }

        public void A(ConfigBase cfg)
        {
            // A second config with the same id replaces the first.
            dic_config[cfg.id] = cfg;
        }

        /// 解析所有配置
        public void A()
        {
            foreach (ConfigBase cfg in dic_config.Values)
            {
                // Runs in dictionary order, so no config's init can count on another having run
                // first.
                cfg.init();
            }
        }

        public object a(int id)
        {
            ConfigBase cfg = null;
            // Missing ids leave cfg null.
            dic_config.TryGetValue(id, out cfg);
            return cfg;
        }

        public object Find(int id)
        {
            return a(id);
        }
    }
}
