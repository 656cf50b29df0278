using UnityEngine;

namespace AiOrders
{
    // 全屏点击区域
    public class UI_Com_emptyEvt : MonoBehaviour
    {
    }
}
