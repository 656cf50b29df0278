using UnityEngine;

namespace BattleModel
{
	// 平台 SDK (陌陌等) 的接口: 本构建没有接入 SDK, 调用只记日志
	public class ChatSender
	{
		static void Call(string method, params string[] args)
		{
			Debug.Log("SDK " + method + "(" + string.Join(",", args) + ")");
		}

		// 进入游戏后连接 SDK 聊天
		public static void Connect(string serverId, string worldId, string roleName, string serverName)
		{
			Call("Connect", serverId, worldId, roleName, serverName);
		}

		public static void SDKEnterGame(string serverId, string serverName)
		{
			Call("SDKEnterGame", serverId, serverName);
		}

		// 上报角色信息
		public static void B(string serverId, string roleName, string lvl, string worldId, string p1, string p2)
		{
			Call("SubmitRoleInfo", serverId, roleName, lvl, worldId, p1, p2);
		}

		public static void SendChatMessage(string text)
		{
			Call("SendChatMessage", text);
		}

		public static void SendPictureMessage(string text, string p1, string fileName, string p2)
		{
			Call("SendPictureMessage", text, p1, fileName, p2);
		}

		// 打开陌陌吧
		public static void k()
		{
			Call("OpenMomoBar");
		}
	}
}
