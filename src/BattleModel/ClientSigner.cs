/*
 * Singleton whose B returns the config database MD5 held by PlayerManager, read fresh on every
 * call.
 */
using App.GameFlags;

namespace BattleModel
{
	// 战斗请求的校验串: 本次登录所用配置库的 MD5 (PlayerManager.DBInit 算出)
	public class ClientSigner
	{
		static ClientSigner ins;
		public static ClientSigner Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new ClientSigner();
				}
				return ins;
			}
		}

		public string B()
		{
			return PlayerManager.Ins.db_MD5;
		}
	}
}
