/*
 * Wraps a core chat message as a union-scope entry, tagging it in MType and stamping the local
 * send time as unpadded hour:minute:second, such as 14:7:30.
 */
using System;
using UnityEngine;
using Game.Core;


namespace App.Inventory
{
	public class UnionChatMessage : ChatMessage
	{
		public MessageScope MType;
		public Game.Core.ChatMessage Msg;

		public string SendTime;

		public UnionChatMessage(Game.Core.ChatMessage msg)
		{
			MType=MessageScope.UnionMessage;

			this.Msg = msg;

			this.SendTime = DateTime.Now.Hour.ToString() 
				+ ":" + DateTime.Now.Minute.ToString() 
					+ ":" +  DateTime.Now.Second.ToString();
		}

	}
}
