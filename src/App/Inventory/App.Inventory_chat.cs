/*
 * Holds recent chat messages in two lists split by channel, through one shared instance created on
 * first use. Callers pass incoming messages to AddMessage, which wraps and stores each, and can
 * empty both lists with ClearMessages.
 */
using System.Collections.Generic;
namespace App.Inventory
{
    public class MessageCenter
    {
        private static MessageCenter instance;
        public List<PublicChatMessage> PublicMessageList = new List<PublicChatMessage>();
        public List<UnionChatMessage> UnionMessageList = new List<UnionChatMessage>();
        public MessageCenter()
        {

        }
        /// <summary>
        /// Creates the instance on the first read and returns the same one after that.
        /// </summary>
        public static MessageCenter Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MessageCenter();
                }
                return instance;
            }
        }
        public void ClearMessages()
        {
            this.PublicMessageList.Clear();
            this.UnionMessageList.Clear();
        }
        public void AddMessage(Game.Core.ChatMessage message)
        {
            // Messages on any channel other than these two are dropped.
            if (message.Channel == Game.Core.LeaderboardScope.pd_world)
            {
                PublicChatMessage _cell = new PublicChatMessage(message);
                // Caps the list at 20 with oldest first: at 20 entries, index 0 is removed before
                // the append, so the count stays 20.
                if (this.PublicMessageList.Count >= 20)
                {
                    this.PublicMessageList.RemoveAt(0);
                }
                this.PublicMessageList.Add(_cell);
            }
            else if (message.Channel == Game.Core.LeaderboardScope.pd_gonghui)
            {
                UnionChatMessage _cell2 = new UnionChatMessage(message);
                if (this.UnionMessageList.Count >= 20)
                {
                    this.UnionMessageList.RemoveAt(0);
                }
                this.UnionMessageList.Add(_cell2);
            }
        }
    }
}
