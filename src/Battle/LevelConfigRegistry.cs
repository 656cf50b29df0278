/*
 * Singleton list of level ranges that maps a player level to its battlefield settings. Entries are
 * added one at a time and found by a linear scan, either by level or by id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using App.Inventory;

namespace Battle
{

    public class LevelConfigRegistry
    {
        static LevelConfigRegistry instance;
        public static LevelConfigRegistry Instance { get { if (instance == null) { instance = new LevelConfigRegistry(); } return instance; } }

        public List<LevelRange> list_cfg = new List<LevelRange>();

        /// <summary>
        /// Returns the first range whose inclusive bounds contain i, so with ranges 1–10 and 10–20,
        /// level 10 matches the first; returns null when no range matches.
        /// </summary>
        public LevelRange GetLevelConfig(int i)
        {
            for (int j = list_cfg.Count, k = 0; k < j; k++)
            {
                LevelRange temp = list_cfg[k];
                if (i >= temp.startLv && i <= temp.endLv)
                {
                    return temp;
                }
            }
            return null;
        }
        /// <summary>
        /// Gives the wins left until the next combo reward. With frequency 5, 7 wins give 5 - 2 =
        /// 3, 10 wins give 5, and 0 wins give 5.
        /// </summary>
        public int GetComboRemain(int combo_times)
        {
            int fc = BattleManager.Instance.comboRewardFrequency;
            if (combo_times == 0)
            {
                return fc;
            }
            int yu = combo_times % fc;
            return fc - yu;
        }
        public void AddLevelConfig(LevelRange temp)
        {
            list_cfg.Add(temp);
        }

        public LevelRange FindLevelById(int i)
        {
            for (int j = list_cfg.Count, k = 0; k < j; k++)
            {
                LevelRange temp = list_cfg[k];
                if (temp.id == i)
                {
                    return temp;
                }
            }
            return null;
        }

        public List<int> list_combo_cfg = new List<int>();

        public void ClearLevelConfigs()
        {
            list_cfg.Clear();
        }
    }

}
