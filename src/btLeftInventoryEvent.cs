/*
 * Forwards a click to ButtonLogic.CallFunc(nClickId), with id 0 by default, when ButtonLogic is
 * set.
 */
using UnityEngine;

public class btLeftInventoryEvent : MonoBehaviour
{
    public int nClickId = 0;
    public UIInventoryLeftMag ButtonLogic;

    void OnClick()
    {
        if (ButtonLogic)
        {
            ButtonLogic.CallFunc(nClickId);
        }
    }
}
