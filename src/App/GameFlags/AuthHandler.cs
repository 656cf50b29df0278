using System;
using System.Collections;
using BattleModel;

namespace App.GameFlags
{
	// 账号服务器 User/signin 的回复: {"r":0,"d":{"lastsrv","token","id"}}
	public class AuthHandler
	{
		public static void a(string response, int status, string request)
		{
			if (status != NetResult.NM_OK)
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab(status == NetResult.NM_TIMEOUT ? "AF27" : "AF28");
				return;
			}
			IDictionary root = ConfigReader.Deserialize(response) as IDictionary;
			if (root == null || Convert.ToString(root["r"]) != "0")
			{
				UnityEngine.Debug.LogError("signin error: " + response);
				return;
			}
			IDictionary data = (IDictionary)root["d"];
			if (PlayerManager.Ins.AccInfo == null)
			{
				PlayerManager.Ins.AccInfo = new AccInfo();
			}
			PlayerManager.Ins.AccInfo.token = Convert.ToString(data["token"]);
			PlayerManager.Ins.AccInfo.strAccount = Convert.ToString(data["id"]);
			RequestApi.Login();
		}
	}
}
