/*
 * On first use, finds or adds its single component on the MainGameLogic object, and sets the
 * message panel's alpha.
 */
using UnityEngine;

namespace AiOrders
{
    // 战斗事件消息栏, 挂在 MainGameLogic 上
    public class xdBattleEventMessageMgr : MonoBehaviour
    {
        static xdBattleEventMessageMgr Inst;
        public static xdBattleEventMessageMgr inst
        {
            get
            {
                // The null check also catches a destroyed instance, which triggers a new lookup;
                // the MainGameLogic object must exist at that point.
                if (!Inst)
                {
                    GameObject gmObj = GameObject.Find("MainGameLogic");
                    Inst = gmObj.GetComponent<xdBattleEventMessageMgr>();
                    if (!Inst)
                    {
                        Inst = gmObj.AddComponent<xdBattleEventMessageMgr>();
                    }
                }
                return Inst;
            }
        }

        public UIPanel msgPanel;

        public void setExAlpha(float alpha)
        {
            // Without a panel the call does nothing.
            if (msgPanel != null)
            {
                msgPanel.alpha = alpha;
            }
        }
    }
}
