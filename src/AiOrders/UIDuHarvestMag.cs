using UnityEngine;
using BattleModel;

namespace AiOrders
{
    // 副本界面: 领取奖励
    public class UIDuHarvestMag : MonoBehaviour
    {
        public UIDungeonMag UIDungeonMagCS;

        public void OpenUI(BattleInfo info)
        {
            throw new System.NotImplementedException();
        }

        public void CloseUI()
        {
            CloseUI(false);
        }

        // notify: 通知副本界面领取界面已关
        public void CloseUI(bool notify)
        {
            gameObject.SetActive(false);
            if (notify && UIDungeonMagCS != null)
            {
                UIDungeonMagCS.CB_HarvestReturn();
            }
        }
    }
}
