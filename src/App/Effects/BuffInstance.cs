using Equipment;

namespace App.Effects
{
	// 角色身上的一个 buff (xdBaseRoleLogic.mBufferList)
	public class BuffInstance
	{
		public BuffData buffTplBd;
		public int buffStackCount;

		// 移除此 buff
		public void b()
		{
			throw new System.NotImplementedException();
		}
	}
}
