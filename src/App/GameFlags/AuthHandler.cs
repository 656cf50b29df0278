/*
 * Handles the sign-in reply. It stops the loading indicator, reports network or server errors, and
 * stores the returned token and id. It then logs into the last server or opens the server list.
 */
using System;
using System.Collections;
using BattleModel;

namespace App.GameFlags
{
	// 账号服务器 User/signin 的回复: {"r":0,"d":{"lastsrv","token","id"}}; r 1 = 密码错误
	public class AuthHandler
	{
		public static void a(string response, int status, string request)
		{
			Loading.Ins.StopLoading();
			if (status != NetResult.NM_OK)
			{
				// A timeout shows AF27; any other network failure shows AF28.
				NoticeMsg.Ins.CallNoticeMsg1Prefab(status == NetResult.NM_TIMEOUT ? "AF27" : "AF28");
				return;
			}
			IDictionary root = ConfigReader.Deserialize(response) as IDictionary;
			// A parse failure leaves root null, which is reported as a generic login failure. A
			// missing r converts to an empty string and also fails.
			if (root == null || Convert.ToString(root["r"]) != "0")
			{
				UnityEngine.Debug.LogError("signin error: " + response);
				NoticeMsg.Ins.CallNoticeMsg1Prefab(root != null && Convert.ToString(root["r"]) == "1" ? "账号或密码错误" : "登录失败");
				return;
			}
			IDictionary data = (IDictionary)root["d"];
			if (PlayerManager.Ins.AccInfo == null)
			{
				PlayerManager.Ins.AccInfo = new AccInfo();
			}
			PlayerManager.Ins.AccInfo.token = Convert.ToString(data["token"]);
			PlayerManager.Ins.AccInfo.strAccount = Convert.ToString(data["id"]);
			// 上次登录过的服直接进, 否则先选服
			int last = Convert.ToInt32(data["lastsrv"]);
			if (ServerManager.Ins.list_server.Exists(s => s.id == last))
			{
				ServerManager.Ins.SetNowSerInfo(last);
				RequestApi.Login();
			}
			else
			{
				UICollector.Ins.ShowServerList();
			}
		}
	}
}
