using UnityEngine;

namespace AiOrders
{
    // 副本界面: 试炼(战役)页
    public class lgUIExamMag : MonoBehaviour
    {
        public void OpenUI()
        {
            throw new System.NotImplementedException();
        }
    }
}
