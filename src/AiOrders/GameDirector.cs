/*
 * Lazily created singleton that finds the live AI entry controlling the main player.
 */
namespace AiOrders
{
    public class GameDirector
    {
        static GameDirector _inst;
        public static GameDirector inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new GameDirector();
                }
                return _inst;
            }
        }

        // 玩家操控的角色的AI
        public lgRoleAIMag a()
        {
            // Returns null when the main player is not in the live list, for instance before its
            // entry has been put into the scene.
            return BattleData.inst.RoleListInBattleScene.LiveRoleLogicList.Find(ai => ai.MyLogic == xdBaseRoleLogic.mainPlayer);
        }
    }
}
