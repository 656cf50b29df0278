/*
 * Forwards a click to RunesLogic.CallFunc(nClickId), doing nothing while RunesLogic is unset.
 */
using UnityEngine;

public class btRunesEvent : MonoBehaviour
{
    public int nClickId;
    public UIRunesMag RunesLogic;

    private void OnClick()
    {
        if (RunesLogic)
        {
            RunesLogic.CallFunc(nClickId);
        }
    }
}
