/*
 * Lazily created singleton that keeps battle messages in a dictionary keyed by id. Adding a
 * message whose id is already stored logs an error and keeps the first message, and a lookup of an
 * unknown id returns null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Equipment
{
    public class BattleMessageStore
    {
        private static BattleMessageStore instance;

        public Dictionary<int, BattleMessage> dic_message = new Dictionary<int, BattleMessage>();

        public static BattleMessageStore Ins
        {
            get
            {
                if (instance == null)
                {
                    instance = new BattleMessageStore();
                }
                return instance;
            }
        }

        public void AddMessage(BattleMessage message)
        {
            if (dic_message.ContainsKey(message.id))
            {
                Debug.LogError("战斗信息错误");
                return;
            }
            dic_message.Add(message.id, message);
        }

        public BattleMessage FindMessage(int id)
        {
            BattleMessage temp = null;
            dic_message.TryGetValue(id, out temp);
            return temp;
        }

    }
}
