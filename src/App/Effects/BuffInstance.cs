using Equipment;

namespace App.Effects
{
	// 角色身上的一个 buff (xdBaseRoleLogic.mBufferList)
	public class BuffInstance
	{
		public BuffData buffTplBd;
		public int buffStackCount;
		public xdBaseRoleLogic role;	// 身上有这个 buff 的角色

		// 移除此 buff
		public void b()
		{
			role.mBufferList.Remove(this);
		}
	}
}
