/*
 * Forwards a click to SellLogic.CallFunc(nClickId); UISellInventoryMag.Start adds one to each
 * dialog button.
 */
using UnityEngine;

public class btSellInventoryEvent : MonoBehaviour
{
    public int nClickId;
    public UISellInventoryMag SellLogic;

    private void OnClick()
    {
        if (SellLogic)
        {
            SellLogic.CallFunc(nClickId);
        }
    }
}
