/*
 * Sends clicks on an upgrade-panel button to EquipUpgrade.CallFunc with its id.
 */
using UnityEngine;

public class btEquipUpgradeEvent : MonoBehaviour {

    public EquipUpgrade EquipUpgradeLogic;
    public int nClickId;

    void OnClick()
    {
        if (EquipUpgradeLogic) {
            EquipUpgradeLogic.CallFunc( nClickId) ;
        }
    }
}
