/*
 * On click, passes nClickId and true to the assigned EquipMag, if any.
 */
using UnityEngine;
using Equipment;

public class equip_upgrade_bt : MonoBehaviour
{
    public EquipMag EquipMagLogic;
    public int  nClickId = 0;
    void OnClick()
    {
        if (EquipMagLogic)
        {
            EquipMagLogic.CallFunc( nClickId, true);
        }
    }

}
