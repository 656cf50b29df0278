/*
 * Queues game requests and posts them as one JSON batch, with at most one batch in flight. A adds
 * a request and tries to post at once, while a only queues it until the next per-frame b call.
 * Post moves the whole waiting list into list_send. OnPackResponse applies sync messages first,
 * then matches each reply item to its request by id and runs the callback. On an HTTP or parse
 * failure, OnPackFailed requeues the requests that still have retries. A() drops both queued and
 * in-flight requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using App.GameFlags;
using Callbacks;
using Equipment;

namespace BattleModel
{
	// 游戏请求通道: 请求排队, 一次一包 POST 到 RequestApi.gameUrl (表单 token, player_id, pack);
	// 应答 {"r":0,"d":[{"id","r","res"}],"sync":[{"t","i"}]}: 先应用同步消息, 再按 id 回调各请求
	public class NetworkManager
	{
		static NetworkManager ins;
		public static NetworkManager Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new NetworkManager();
				}
				return ins;
			}
		}

		int pkg_id = 0;
		List<ServerRequest> list_wait = new List<ServerRequest>();
		List<ServerRequest> list_send = null;		// 已发出、等待应答

		/// <summary>
		/// Ids start at 1 and rise by one per call; reply items find their request by this id.
		/// </summary>
		public int a()
		{
			return ++pkg_id;
		}

		public int getPKGId()
		{
			return a();
		}

		// 立即发送 (若无包在途)
		public void A(ServerRequest req)
		{
			list_wait.Add(req);
			Post();
		}

		// 排队, 下一帧随包发送
		public void a(ServerRequest req)
		{
			list_wait.Add(req);
		}

		public void Send(ServerRequest req)
		{
			A(req);
		}

		public void SendPkg(ServerRequest req)
		{
			A(req);
		}

		// 重新登录: 丢弃排队和在途的请求
		public void A()
		{
			list_wait.Clear();
			list_send = null;
		}

		// 每帧
		public void b()
		{
			Post();
		}

		void Post()
		{
			// While a batch is in flight, new requests wait until its response clears list_send.
			if (list_send != null || list_wait.Count == 0)
			{
				return;
			}
			// The list is handed over rather than copied, so requests added during flight land in
			// the fresh list.
			list_send = list_wait;
			list_wait = new List<ServerRequest>();

			List<Dictionary<string, object>> pack = new List<Dictionary<string, object>>();
			for (int i = 0; i < list_send.Count; i++)
			{
				ServerRequest req = list_send[i];
				Dictionary<string, object> item = new Dictionary<string, object>();
				item["RequestId"] = req.id;
				item["Module"] = req.M;
				item["Action"] = req.aji;
				item["Param"] = req.P;
				item["Sign"] = req.E;
				pack.Add(item);
			}

			WWWForm form = RequestApi.CreateAuthForm();
			form.AddField("pack", LitJson.JsonMapper.ToJson(pack));
			HttpClient.A().A(RequestApi.gameUrl, form, OnPackResponse);
		}

		void OnPackResponse(string text, int status, string url)
		{
			// list_send is cleared before any early return so the next Post can run. A null here
			// means A() discarded the batch, and the late reply is ignored.
			List<ServerRequest> sent = list_send;
			list_send = null;
			if (sent == null)
			{
				return;
			}

			IDictionary root = null;
			if (status == NetResult.NM_OK)
			{
				root = ConfigReader.Deserialize(text) as IDictionary;
				if (root == null)
				{
					Debug.LogError("请求应答无法解析: " + text);
					// An unparsable body is handled like an HTTP error so the requests get
					// retried.
					status = NetResult.NM_HTTP_ERROR;
				}
			}
			if (status != NetResult.NM_OK)
			{
				OnPackFailed(sent, status);
				return;
			}
			// On a batch-level rejection no callback runs: the batch's requests are dropped and
			// the player is asked to log in again.
			if (Convert.ToString(root["r"]) != "0")
			{
				Debug.LogError("请求包被拒绝 r: " + root["r"]);
				Loading.Ins.StopLoading();
				NoticeMsg.Ins.CallNoticeMsg("网路错误，需要重新登录", new ActivationHandler(PlayerManager.Ins.reInitGame));
				return;
			}

			List<object> sync = root["sync"] as List<object>;
			if (sync != null)
			{
				// Sync messages are applied before the callbacks run.
				ServerSyncHandlers.ApplySyncMessages(sync);
			}

			List<object> items = root["d"] as List<object>;
			int count = (items == null) ? 0 : items.Count;
			for (int i = 0; i < count; i++)
			{
				IDictionary item = items[i] as IDictionary;
				int id = Convert.ToInt32(item["id"]);
				ServerRequest req = sent.Find(delegate(ServerRequest q) { return q.id == id; });
				if (req == null)
				{
					Debug.LogError("应答找不到请求 id: " + id);
					continue;
				}
				// Answered requests are removed, so the loop at the end logs only unanswered ones.
				sent.Remove(req);
				if (req.callback == null)
				{
					continue;
				}
				// One callback's exception is logged and does not stop the remaining items.
				try
				{
					req.callback(Convert.ToInt32(item["r"]), item["res"] as IDictionary, req);
				}
				catch (Exception e)
				{
					Debug.LogError("请求回调出错 " + req.M + "." + req.aji + ": " + e);
				}
			}
			for (int i = 0; i < sent.Count; i++)
			{
				Debug.LogError("请求无应答: " + sent[i].M + "." + sent[i].aji);
			}
		}

		// 网络失败: 可重发的放回队首, 其余提示
		void OnPackFailed(List<ServerRequest> sent, int status)
		{
			// sendTimes counts the retries left. A request starting at 2 is put back with 1, then
			// 0, and on a third failure it is dropped and the notice appears.
			List<ServerRequest> again = new List<ServerRequest>();
			for (int i = 0; i < sent.Count; i++)
			{
				if (sent[i].sendTimes > 0)
				{
					sent[i].sendTimes--;
					again.Add(sent[i]);
				}
			}
			// Inserting at index 0 keeps the retried requests, in their old order, ahead of those
			// queued during flight.
			list_wait.InsertRange(0, again);
			if (again.Count < sent.Count)
			{
				Loading.Ins.StopLoading();
				NoticeMsg.Ins.CallNoticeMsg1Prefab(status == NetResult.NM_TIMEOUT ? "AF27" : "AF28");
			}
		}
	}
}
