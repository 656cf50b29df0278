/*
 * Holds an expand flag and a root object; SetButtonNormal clears the flag and hides the root when
 * one is assigned.
 */
using UnityEngine;

namespace AiOrders
{
    // 可展开的按钮; SetButtonNormal 收起
    public class lgUIButtonExpand : MonoBehaviour
    {
        public GameObject ExpandRoot;
        public bool isExpand;

        public void SetButtonNormal()
        {
            isExpand = false;
            if (ExpandRoot != null)
            {
                ExpandRoot.SetActive(false);
            }
        }
    }
}
