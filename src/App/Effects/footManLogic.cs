namespace App.Effects
{
	// 场景中的人物逻辑 (SceneObject.footLogic)
	public class footManLogic : xdBaseRoleLogic
	{
	}
}
