/*
 * Forwards a click on its GameObject to InventoryLogic.CallFunc(nClickId), doing nothing while
 * InventoryLogic is unset.
 */
using UnityEngine;

public class btInventoryEvent : MonoBehaviour
{
    public int nClickId;
    public UIInventoryMag InventoryLogic;

    private void OnClick()
    {
        if (InventoryLogic)
        {
            InventoryLogic.CallFunc(nClickId);
        }
    }
}
