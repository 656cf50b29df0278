/*
 * Static requests that bypass the batched channel. A clears the HTTP client and NetworkManager's
 * queues at startup. a posts the read bulletin ids straight to the bulletin server. OnBulletin
 * shows a network notice on failure; otherwise it passes the raw reply text to FlowState's
 * receiver, if one is set.
 */
using UnityEngine;
using App.ServerConfig;
using Events;

namespace BattleModel
{
	public class ServerRequests
	{
		// 启动: 清空请求通道
		public static void A()
		{
			HttpClient.A().a();
			NetworkManager.Ins.A();
		}

		// 公告: 把已读公告 id 发给公告服 (gg_IP), 应答文本 ("-1" 或公告 JSON) 交给 FlowState.bulletinobj 的 cb_fun
		public static void a(string ids)
		{
			WWWForm form = new WWWForm();
			form.AddField("ids", ids);
			Loading.Ins.StartLoading();
			HttpClient.A().A(ServerConfig2.gg_IP, form, new NotifyCallback(OnBulletin));
		}

		static void OnBulletin(string text, int status, string url)
		{
			Loading.Ins.StopLoading();
			if (status != App.GameFlags.NetResult.NM_OK)
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab(status == App.GameFlags.NetResult.NM_TIMEOUT ? "AF27" : "AF28");
				return;
			}
			if (FlowState.bulletinobj != null && !string.IsNullOrEmpty(FlowState.cb_fun))
			{
				FlowState.bulletinobj.SendMessage(FlowState.cb_fun, text);
			}
		}
	}
}
