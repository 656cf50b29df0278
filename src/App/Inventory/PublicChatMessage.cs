/*
 * Wraps a core chat message as a public-scope entry, tagging its scope and stamping the local send
 * time as unpadded hour:minute:second, such as 9:5:3.
 */
using System;
using UnityEngine;
using Game.Core;


namespace App.Inventory
{
	public class PublicChatMessage : ChatMessage
	{
		public MessageScope Type;
		public Game.Core.ChatMessage Msg;
		
		public string SendTime;
		
		public PublicChatMessage(Game.Core.ChatMessage msg)
		{
			Type=MessageScope.PublicMessage;
			
			this.Msg = msg;
			
			this.SendTime = DateTime.Now.Hour.ToString() 
				+ ":" + DateTime.Now.Minute.ToString() 
					+ ":" +  DateTime.Now.Second.ToString();
		}
		
	}

}
