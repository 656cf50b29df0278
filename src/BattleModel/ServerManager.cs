/*
 * Keeps the server list and the chosen server, and points RequestApi's game URLs at that server. A
 * adds entries or replaces them by id. init runs once the list is complete; it picks the current
 * server and rewinds FindNextData's cursor. SetNowSerInfo changes the choice and saves it in
 * PlayerPrefs for the next launch.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleModel
{
	public class ServerManager
	{
		static ServerManager ins;
		public static ServerManager Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new ServerManager();
				}
				return ins;
			}
		}

		const string LAST_SERVER_KEY = "last_server_id";

		public List<ServerInfo> list_server = new List<ServerInfo>();
		public int curServerID = -1;
		int next_index = 0;

		// 添加服务器 (同 id 替换)
		public void A(ServerInfo info)
		{
			for (int i = 0; i < list_server.Count; i++)
			{
				if (list_server[i].id == info.id)
				{
					list_server[i] = info;
					return;
				}
			}
			list_server.Add(info);
		}

		// 列表就绪: 重新遍历, 选定当前服 (当前 > 上次登录 > 列表第一个)
		public void init()
		{
			next_index = 0;
			if (Find(curServerID) == null)
			{
				// Fallback order: if the saved id is in the list it is used, otherwise the first
				// entry is. With an empty list, Find returns null and ApplyGameIP below does
				// nothing.
				curServerID = PlayerPrefs.GetInt(LAST_SERVER_KEY, -1);
				if (Find(curServerID) == null && list_server.Count > 0)
				{
					curServerID = list_server[0].id;
				}
			}
			ApplyGameIP(Find(curServerID));
		}

		public ServerInfo B()
		{
			return Find(curServerID);
		}

		public ServerInfo GetCurrentServer()
		{
			return B();
		}

		// 服务器选择列表逐个取
		public ServerInfo FindNextData()
		{
			// Returns null after the last entry, until init rewinds the cursor.
			if (next_index >= list_server.Count)
			{
				return null;
			}
			return list_server[next_index++];
		}

		public void SetNowSerInfo(int id)
		{
			ServerInfo info = Find(id);
			if (info == null)
			{
				Debug.LogError("没有这个服务器: " + id);
				return;
			}
			curServerID = id;
			PlayerPrefs.SetInt(LAST_SERVER_KEY, id);
			ApplyGameIP(info);
		}

		ServerInfo Find(int id)
		{
			for (int i = 0; i < list_server.Count; i++)
			{
				if (list_server[i].id == id)
				{
					return list_server[i];
				}
			}
			return null;
		}

		// 游戏请求地址改到所选服务器
		void ApplyGameIP(ServerInfo info)
		{
			if (info == null || string.IsNullOrEmpty(info.gameIP))
			{
				return;
			}
			// Both "host" and "host/" become "host/", so every URL below gets exactly one slash
			// before "game".
			string ip = info.gameIP.EndsWith("/") ? info.gameIP : info.gameIP + "/";
			RequestApi.GAME_IP = ip;
			RequestApi.gameUrl = ip + "game/index.php/Request/unpack/";
			RequestApi.gameUrl_player = ip + "game/index.php/Player/";
			RequestApi.gameUrl_user = ip + "game/index.php/User/";
			RequestApi.Url = ip + "game/index.php/";
			RequestApi.gameUrl_map = ip + "game/index.php/Map";
		}
	}
}
