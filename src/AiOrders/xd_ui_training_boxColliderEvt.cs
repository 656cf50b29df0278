/*
 * Marks a clickable area by its collIdx; the class holds no logic.
 */
using UnityEngine;

namespace AiOrders
{
    // 新手引导时战斗界面上的点击区域, collIdx 为区域序号
    public class xd_ui_training_boxColliderEvt : MonoBehaviour
    {
        public int collIdx;
    }
}
