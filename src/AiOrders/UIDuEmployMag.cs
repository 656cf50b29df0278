using UnityEngine;

namespace AiOrders
{
    // 副本界面: 选择雇佣兵
    public class UIDuEmployMag : MonoBehaviour
    {
        public UIDungeonMag UIDungeonMagCS;

        public void OpenUI()
        {
            throw new System.NotImplementedException();
        }

        public void CloseUI()
        {
            gameObject.SetActive(false);
        }
    }
}
