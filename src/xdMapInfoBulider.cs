//战斗地图信息: 玩家操控的角色
public class xdMapInfoBulider
{
	public static xdBaseRoleLogic mPlayerLogic;
}
