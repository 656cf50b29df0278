/*
 * Relays clicks on its object to UIPVPMag.CallFunc with its nClickId.
 */
using UnityEngine;

public class btPVPEvent : MonoBehaviour 
{
    public int nClickId;
    public UIPVPMag PVPLogic;

    void OnClick() 
    {
        if (PVPLogic)
        {
            PVPLogic.CallFunc(nClickId);
        }
    }
}
