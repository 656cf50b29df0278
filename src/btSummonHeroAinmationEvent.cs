/*
 * Relays a click to SummonHeroAnimation.CallFunc with this object's nClickId, ignoring clicks when
 * no logic object is assigned.
 */
using UnityEngine;

public class btSummonHeroAinmationEvent : MonoBehaviour {
    public int nClickId = 0;
    public SummonHeroAnimation SummonHeroAnimationLogic = null;

    void OnClick() {        
        if(SummonHeroAnimationLogic)
        {
            SummonHeroAnimationLogic.CallFunc(nClickId);
        }
    }
}
