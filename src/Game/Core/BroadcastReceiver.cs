/*
 * Turns server broadcast payloads into BroadcastRequest objects and hands each to
 * TrumpetManager.Instance.AddMessage. ReceiveMessageList takes a dictionary whose "last" entry is
 * stored in cur_mess_id and whose "v" entry is a list of item dictionaries. Each item goes through
 * ReceiveBroadcast, which parses the values under "1", "2" and "3" with parseEventPos.
 */
#region using

using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;

#endregion

namespace Game.Core
{
    public class BroadcastReceiver
    {
        static BroadcastReceiver inst;
        public static BroadcastReceiver Instance { get { if (inst == null) { inst = new BroadcastReceiver(); } return inst; } }

        public string cur_mess_id = "init";

        private EventParam parseEventPos(string value)
        {
            // "-1" marks an unused slot and adds no entry, so later parameters move down. For
            // example, if "1" is "-1", the value under "2" becomes list index 0, and template fill
            // positions count against that index.
            if (value == "-1") return null;
            EventParam eventPos = new EventParam();
            // A value with no ';' fills only param1, and "abc;3" gives param1 "abc" and param2
            // "3". Three or more parts give an EventParam with both fields null.
            string[] paramArray = value.Split(';');
            if (paramArray.Length == 1)
            {
                eventPos.param1 = paramArray[0];

            }
            if (paramArray.Length == 2)
            {
                eventPos.param1 = paramArray[0];
                eventPos.param2 = paramArray[1];
            }
            return eventPos;
        }

        public void ReceiveBroadcast(IDictionary item)
        {
            int id = Convert.ToInt32(item["id"]);
            string iid1 = Convert.ToString(item["1"]);
            string p1 = Convert.ToString(item["2"]);
            string p2 = Convert.ToString(item["3"]);
            BroadcastRequest msg = new BroadcastRequest();
            msg.id = id;

            EventParam eventPos = parseEventPos(iid1);
            if (eventPos != null) msg.eventPosMiaoshuList.Add(eventPos);

            eventPos = parseEventPos(p1);
            if (eventPos != null) msg.eventPosMiaoshuList.Add(eventPos);

            eventPos = parseEventPos(p2);
            if (eventPos != null) msg.eventPosMiaoshuList.Add(eventPos);
            TrumpetManager.Instance.AddMessage(msg);
        }

        public void ReceiveMessageList(object p)
        {
            IDictionary hashtable = (IDictionary)p;
            cur_mess_id = Convert.ToString(hashtable["last"]);
            object item = hashtable["v"];
            List<object> gonggao = item as List<object>;
            int len = gonggao.Count;
            for (int i = 0; i < len; ++i)
            {
                IDictionary d = (IDictionary)gonggao[i];
                ReceiveBroadcast(d);
            }
        }
    }
}
