/*
 * Holds one battlefield encounter. Its eventType decides where the name and level come from: a
 * world player for type 2, or the first spawned monster for type 1. SetEvent stores the type and
 * the gain fields, and SpawnMonsters fills list_theMonster from theMap's monster ids. UpdateUnits
 * then calls A on the player and f on each non-null monster.
 */
using System;
using System.Collections.Generic;
using Equipment;
using App.Babies;

namespace Battle
{
    public class BattleEvent
    {
        public int eventType = 0;//事件类型

        public int gettype;
        public int item_id;
        public int Quantity;

        public RewardBundle eventReward = null;
        public WorldPlayer player = null;
        /// <summary>
        /// Filled by SpawnMonsters; its first entry supplies the name and level when eventType is
        /// 1.
        /// </summary>
        public List<HeroData> list_theMonster = new List<HeroData>();

        public bD otherEvent;

        public bd theMap;

        public BattleEvent()
        {
        }

        public void ResetEventType()
        {
            eventType = 0;
        }

        public void UpdateUnits()
        {
            if (player != null)
            {
                player.A();
            }

            for (int i = list_theMonster.Count, j = 0; j < i; j++)
            {
                if (list_theMonster[j] != null)
                {
                    list_theMonster[j].f();
                }
            }
        }

        /// <summary>
        /// Type 2 reads the player's nick name, so player must be set for that type. Type 1 with an
        /// empty monster list, and every other type, fall back to the default name.
        /// </summary>
        public string GetName()
        {
            if (eventType == 2)
            {
                return player.player.nickName;
            }
            else if (eventType == 1)
            {
                if (list_theMonster.Count > 0)
                {
                    return list_theMonster[0].prop.Name;
                }
            }
            return "怪物";
        }

        /// <summary>
        /// Mirrors GetName: any type other than 1 or 2, or type 1 with no monsters, yields 0.
        /// </summary>
        public int GetLevel()
        {
            if (eventType == 2)
            {
                return player.player.lvl;
            }
            else if (eventType == 1)
            {
                if (list_theMonster.Count > 0)
                {
                    return list_theMonster[0].lvl;
                }
            }
            return 0;
        }

        public void SetEvent(int type, int ga, int itemId, int qtt)
        {
            eventType = type;
            gettype = ga;
            item_id = itemId;
            this.Quantity = qtt;
        }

        public void LoadOtherEvent()
        {
            otherEvent = bE.Ins.A();
        }

        /// <summary>
        /// Appends one unit per id in theMap.list_monsterID, each created with the fixed arguments
        /// 1 and 1. Existing entries are kept, so calling twice doubles the list. Nothing happens
        /// while theMap is null.
        /// </summary>
        public void SpawnMonsters()
        {
            if (theMap != null)
            {
                System.Collections.Generic.List<int> list = theMap.list_monsterID;
                for (int i = 0; i < list.Count; i++)
                {
                    HeroData one = ServerSyncHandlers.CreateUnit(list[i], 1, 1);
                    list_theMonster.Add(one);
                }
            }
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public be CreateMapEvent()
        {
            return null;
        }
    }
}
