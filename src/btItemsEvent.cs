/*
 * Forwards a click to ItemsLogic.CallFunc with true and nClickId, doing nothing while ItemsLogic
 * is unset.
 */
using UnityEngine;

public class btItemsEvent : MonoBehaviour
{
    public int nClickId;
    public InventoryItemEvent ItemsLogic;

    private void OnClick()
    {
        if (ItemsLogic)
        {
            ItemsLogic.CallFunc(true, nClickId);
        }
    }
}
