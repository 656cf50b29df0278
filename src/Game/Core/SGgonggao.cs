/*
 * Holds a broadcast event id with its ordered parameter list; each EventParam carries up to two
 * string values.
 */
using System.Collections.Generic;

namespace Game.Core
{
    public class BroadcastRequest
    {
        public int id;//事件ID
        public List<EventParam> eventPosMiaoshuList = new List<EventParam>(0); //事件参数，一般为三个
    }

    public class EventParam
    {
        public int pos;//位置
        public string param1;
        public string param2;
    }


    


    
}
