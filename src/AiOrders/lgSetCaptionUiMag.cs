using UnityEngine;

namespace AiOrders
{
    // 副本界面: 设置队长
    public class lgSetCaptionUiMag : MonoBehaviour
    {
        public UIDungeonMag thisMag;

        public void OpenUI()
        {
            throw new System.NotImplementedException();
        }
    }
}
