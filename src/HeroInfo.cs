/*
 * Forwards clicks to HeroInfo, passing this button's nClickId so one handler can tell buttons
 * apart; skill buttons use CallSkillFunc instead.
 */
using UnityEngine;

public class btHeroInfo : MonoBehaviour 
{
    public int nClickId = 0;
    public HeroInfo HeroInfoLogic = null;

    private void OnClick()
    {
        // Nothing happens when no HeroInfo is assigned.
        if(HeroInfoLogic)
        {
            HeroInfoLogic.CallFunc(nClickId);
        }
    }
}

public class btHeroSkillEvent : MonoBehaviour 
{
    public int nClickId = 0;
    public HeroInfo HeroInfoLogic = null;

    private void OnClick()
    {
        if(HeroInfoLogic)
        {
            HeroInfoLogic.CallSkillFunc(nClickId);
        }
    }
}
