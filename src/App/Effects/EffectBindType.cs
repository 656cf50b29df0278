namespace App.Effects
{
	// 特效挂点 (xdBaseRoleLogic.setHitFx 的第三参数, 0 = 默认)
	public class EffectBindType
	{
		public const int roleBody = 1;
		public const int fuheGameobject = 2;
	}
}
