/*
 * Static bridge to the platform SDK: each call is logged through Call, while login and outgoing
 * messages are sent as HTTP form posts to the account server through HttpClient. Replies reach
 * OnLogin and OnSent through NotifyCallback when HttpClient's per-frame check completes the
 * request.
 */
using System;
using System.Collections;
using UnityEngine;
using App.GameFlags;
using App.ServerConfig;
using Events;

namespace BattleModel
{
	// 平台 SDK (陌陌等) 的接口: 本构建没有接入 SDK, 调用只记日志; 平台登录由账号服的游客登录代替
	public class ChatSender
	{
		// 平台登录: POST LOGIN_IP User/guest/ (guest = 本机的游客号, 新设备为空);
		// 回复同 User/signin/ 另加 d.guest (本机游客号, 存入 PlayerPrefs guestNo), 交给 AuthHandler.a
		public static void Login()
		{
			Call("Login");
			WWWForm form = new WWWForm();
			form.AddField("guest", PlayerPrefs.GetString("guestNo"));
			Loading.Ins.StartLoading();
			HttpClient.A().A(ServerConfig2.LOGIN_IP + "User/guest/", form, new NotifyCallback(OnLogin));
		}

		static void OnLogin(string text, int status, string url)
		{
			// A status other than NM_OK, or text that does not deserialize to a dictionary, gives
			// null, and then nothing is saved.
			IDictionary root = status == NetResult.NM_OK ? ConfigReader.Deserialize(text) as IDictionary : null;
			if (root != null && Convert.ToString(root["r"]) == "0")
			{
				// The guest number is saved only when r is "0", so the next Login sends the number
				// the server returned.
				PlayerPrefs.SetString("guestNo", Convert.ToString(((IDictionary)root["d"])["guest"]));
				PlayerPrefs.Save();
			}
			// AuthHandler.a receives the raw reply in every case, including failures and timeouts.
			AuthHandler.a(text, status, url);
		}

		static void Call(string method, params string[] args)
		{
			// With no extra arguments the join is empty; for example, Call("Login") logs SDK
			// Login().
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

		// 客服消息和截图分享交给平台 (本构建由账号服代替: LOGIN_IP Platform/message/, 回复 {"r":0})
		public static void SendChatMessage(string text)
		{
			Call("SendChatMessage", text);
			Send(text, string.Empty);
		}

		public static void SendPictureMessage(string text, string p1, string fileName, string p2)
		{
			Call("SendPictureMessage", text, p1, fileName, p2);
			Send(text, fileName);
		}

		static void Send(string text, string fileName)
		{
			WWWForm form = new WWWForm();
			// Reads theMe.world_id, so this needs the player data to be loaded.
			form.AddField("world_id", PlayerManager.Ins.theMe.world_id.ToString());
			form.AddField("text", text);
			// Plain text messages send an empty file field.
			form.AddField("file", fileName);
			HttpClient.A().A(ServerConfig2.LOGIN_IP + "Platform/message/", form, new NotifyCallback(OnSent));
		}

		static void OnSent(string text, int status, string url)
		{
			IDictionary root = status == NetResult.NM_OK ? ConfigReader.Deserialize(text) as IDictionary : null;
			// A failure is only logged; nothing is retried and nothing is shown to the player.
			if (root == null || Convert.ToString(root["r"]) != "0")
			{
				Debug.LogError("SDK message not sent: " + text);
			}
		}

		// 打开陌陌吧
		public static void k()
		{
			Call("OpenMomoBar");
		}
	}
}
