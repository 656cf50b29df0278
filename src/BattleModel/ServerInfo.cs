/*
 * One entry of the server list. GetState reports maintenance for status "0" or "4" and normal for
 * any other value, including empty.
 */
namespace BattleModel
{
	// 服务器列表中的一项 (srvList.srv)
	public class ServerInfo
	{
		public int id;
		public string name = string.Empty;
		public string gameIP = string.Empty;		// 游戏服基地址, 同 RequestApi.GAME_IP 的格式
		public string config_version = string.Empty;
		public string status = string.Empty;		// "0"/"4" 维护

		public string GetState()
		{
			if (status == "0" || status == "4")
			{
				return "维护";
			}
			return "正常";
		}
	}
}
