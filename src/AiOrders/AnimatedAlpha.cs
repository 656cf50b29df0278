using UnityEngine;

namespace AiOrders
{
    // 标记自带透明度动画的面板(战斗界面淡入淡出时跳过)
    public class AnimatedAlpha : MonoBehaviour
    {
    }
}
