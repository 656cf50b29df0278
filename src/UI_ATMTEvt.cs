/*
 * Switches between two sibling panels, Panel_0 and Panel_1, with the same component attached to
 * both. The panel being hidden is parked far off-screen, and the panel being shown takes Panel_0's
 * starting position. Clicking Panel_0 turns auto mode on: Panel_1 is shown and the player is set
 * to auto-attack. Clicking Panel_1 turns it off: Panel_0 is shown and the player is set to defend.
 */
using System.Security;
using UnityEngine;

public class UI_ATMTEvt : MonoBehaviour{
    //--------------------------------------------------------------------------------------------- UI
    GameObject go0;
    GameObject go1;

    private bool curATMTMode;

    private Vector3 go0V3 = Vector3.zero;

    /// <summary>
    /// Static, so the last chosen mode outlives this instance and is reapplied by Start on any new
    /// instance.
    /// </summary>
    public static bool showATMT = true;
    //--------------------------------------------------------------------------------------------- UI

    void Awake() {
        // Both panels run Awake, so each finds the same pair and records the same Panel_0
        // position.
        go1 = transform.parent.FindChild("Panel_1").gameObject;
        go0 = transform.parent.FindChild("Panel_0").gameObject;
        
        //当前坐标
        go0V3 = go0.transform.localPosition;

        //强制转换为正确的屏幕空间坐标
        if(name == "Panel_0") {
            transform.localPosition = go0V3;
        }
        if(name == "Panel_1") {
            transform.localPosition = new Vector3(-10000,-10000,-10000);
        }

    }
    
	void Start () {
        setATMTMode(showATMT);
	}
	
	void Update () {
	}

    void OnClick()
    {
        if(name == "Panel_0")
        {
            setATMTMode(true);
        }
        if(name == "Panel_1")
        {
            setATMTMode(false);
        }
    }

    /// <summary>
    /// Only Panel_0's saved position is used for showing either panel.
    /// </summary>
    public void setATMTMode(bool isauto)
    {
        if(isauto)
        {
            go1.transform.localPosition = go0V3;
            go0.transform.localPosition = new Vector3(-10000, -10000, -10000);
        }else
        {
            go1.transform.localPosition = new Vector3(-10000, -10000, -10000);
            go0.transform.localPosition = go0V3;
        }
        
        //set player
        if(isauto) {
            lgByUseBattleScene.inst.SetPlayerAutoAttack();
        }else {
            lgByUseBattleScene.inst.SetPlayerDefend();
        }

        curATMTMode = isauto;
        showATMT = isauto;
    }
}
