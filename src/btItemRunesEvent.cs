/*
 * Forwards a click to ItemsLogic.CallFunc(nClickId), doing nothing while ItemsLogic is unset.
 */
using UnityEngine;

public class btItemRunesEvent : MonoBehaviour
{
    public int nClickId;
    public RunesItemEvent ItemsLogic;

    private void OnClick()
    {
        if (ItemsLogic)
        {
            ItemsLogic.CallFunc(nClickId);
        }
    }
}
