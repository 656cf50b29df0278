/*
 * Keeps one shared dispatcher that queues game messages and later delivers each one to the
 * handlers subscribed to its kind. Handlers are grouped into one entry per message kind. Subscribe
 * and Unsubscribe edit these entries, QueueMessage adds to a pending list, and
 * DispatchQueuedMessages drains that list in arrival order. Init must run first: both accept flags
 * start false, and until then messages and subscriptions are dropped without notice. Shutdown
 * calls B on each handler, empties both lists and clears the shared instance.
 */
using System.Collections.Generic;

namespace AiOrders
{
    public class MessageDispatcher
    {
        static MessageDispatcher instance;
        /// <summary>
        /// Created on first access. After Shutdown, the next access builds a new dispatcher whose
        /// accept flags are false again until Init runs.
        /// </summary>
        public static MessageDispatcher Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MessageDispatcher();
                }
                return instance;
            }
        }
        
        public List<MessageListData_> MessageDispatcherList = new List<MessageListData_>();

        public List<MessageData_> ReceiveMessageList = new List<MessageData_>();
        bool acceptMessages;
        bool acceptSubscriptions;
        int messageIndex;
        int listIndex;
        int conditionIndex;

        public void Init()
        {
            acceptMessages = true;
            acceptSubscriptions = true;
            ReceiveMessageList.Clear();
            MessageDispatcherList.Clear();
        }

        public void QueueMessage(MessageData_ i)
        {
            if (acceptMessages)
            {
                ReceiveMessageList.Add(i);
            }
        }

        public void Subscribe(GameMessageKind i, Battle2.ConditionLogic j)
        {
            int k;
            MessageListData_ data;
            if (acceptSubscriptions)
            {
                // A handler is added to the existing entry for this kind without a duplicate
                // check, so subscribing the same handler twice stores it twice and calls it twice
                // per message.
                k = MessageDispatcherList.FindIndex(delegate(MessageListData_ x) { return x.ThisMessage == i; });
                if (k < 0)
                {
                    data = new MessageListData_();
                    data.ThisConditionLogic = new List<Battle2.ConditionLogic>();
                    data.ThisMessage = i;
                    data.ThisConditionLogic.Add(j);
                    MessageDispatcherList.Add(data);
                }
                else
                {
                    MessageDispatcherList[k].ThisConditionLogic.Add(j);
                }
            }
        }

        public void Unsubscribe(GameMessageKind i, Battle2.ConditionLogic j)
        {
            int k,l;
            if (!acceptSubscriptions)
            {
                return;
            }
            k = MessageDispatcherList.FindIndex(delegate (MessageListData_ x) { return x.ThisMessage == i; });
            if (k >= 0)
            {
                // Only the first matching handler is removed.
                l = MessageDispatcherList[k].ThisConditionLogic.FindIndex(delegate (Battle2.ConditionLogic x) { return x == j; });
                if (l >= 0)
                {
                    MessageDispatcherList[k].ThisConditionLogic.RemoveAt(l);
                }
                // An entry with no handlers left is dropped, so a later Subscribe for this kind
                // creates a new entry.
                if (MessageDispatcherList[k].ThisConditionLogic.Count <= 0)
                {
                    MessageDispatcherList.RemoveAt(k);
                }
            }
        }

        public void DispatchQueuedMessages()
        {
            messageIndex = 0;
            // messageIndex never advances: the head message is handled and then removed, and Count
            // is read again on each pass. Messages that handlers queue during dispatch are
            // therefore delivered in this same call.
            while (messageIndex < ReceiveMessageList.Count)
            {
                listIndex = MessageDispatcherList.FindIndex(delegate (MessageListData_ x) { return x.ThisMessage == ReceiveMessageList[messageIndex].ThisMessage; });
                if (listIndex >= 0)
                {
                    conditionIndex = 0;
                    while (listIndex < MessageDispatcherList.Count && conditionIndex < MessageDispatcherList[listIndex].ThisConditionLogic.Count)
                    {
                        MessageDispatcherList[listIndex].ThisConditionLogic[conditionIndex].a(ReceiveMessageList[messageIndex]);
                        conditionIndex++;
                    }
                }
                // The message is removed after delivery even when no handler is subscribed to its
                // kind, so such messages are discarded.
                ReceiveMessageList.RemoveAt(messageIndex);
            }
        }

        public void Shutdown()
        {
            acceptMessages = false;
            acceptSubscriptions = false;
            ReceiveMessageList.Clear();
            for (int i = 0; i < MessageDispatcherList.Count; i++)
            {
                int j = 0;
                while (j < MessageDispatcherList[i].ThisConditionLogic.Count)
                {
                    MessageDispatcherList[i].ThisConditionLogic[j].B();
                    j++;
                }
            }
            MessageDispatcherList.Clear();
            instance = null;
        }
    }
}
