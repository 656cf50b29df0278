using Equipment;

namespace App.Effects
{
	// 角色 buff 管理
	public class xdBaseRoleBufferMgr
	{
		static xdBaseRoleBufferMgr _inst;
		public static xdBaseRoleBufferMgr inst
		{
			get
			{
				if (_inst == null)
				{
					_inst = new xdBaseRoleBufferMgr();
				}
				return _inst;
			}
		}

		public BuffInstance applyBuffer(xdBaseRoleLogic to, xdBaseRoleLogic from, float sustainTime, float dotSpaceTime, fennoTo.xdDamageInfo di, bool isHot, BuffData buff, int inWhichBuffList)
		{
			throw new System.NotImplementedException();
		}
	}
}
