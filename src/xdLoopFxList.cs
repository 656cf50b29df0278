/*
 * Holds a public, initially empty list of EffectPlayer entries; destroySelf removes only this
 * component, not the listed effects or the GameObject.
 */
using System.Collections.Generic;
using System.Security;
using App.Effects;
using UnityEngine;

public class xdLoopFxList : MonoBehaviour
{
    public List<EffectPlayer> list = new List<EffectPlayer>(0);
    

    public void destroySelf()//------------------------------------------------------end
    {
        Destroy(this);
    }

    //------------------system----------------------------------------------------------------------------------------------------------
    void Start() { }

    void Update() { }
}
