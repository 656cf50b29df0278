using UnityEngine;

namespace AiOrders
{
    // 战斗界面: 切换目标按钮
    public class UI_AutoChooseEnemy : MonoBehaviour
    {
        public void OnClick()
        {
            throw new System.NotImplementedException();
        }
    }
}
