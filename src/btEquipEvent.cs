/*
 * Forwards NGUI press and drop events from an equipment widget, tagged with nClickId, to whichever
 * of EquipMag and EquipItem is linked.
 */
using UnityEngine;

public class btEquipEvent : MonoBehaviour {

    public EquipMag EquipMagLogic;
    public EquipItem EquipItemLogic;
    public int nClickId;
    public int iconMode;

    /// <summary>
    /// Pressing stops dragging on the linked targets and releasing restarts it, before CallFunc
    /// gets the id and the press state.
    /// </summary>
    void OnPress( bool isPressed )
    {
        if (isPressed == true)
        {
            if (EquipMagLogic) {
                EquipMagLogic.CloseDraggable();
            }
            if ( EquipItemLogic ) 
            {
                EquipItemLogic.CallCloseDraggable();
            }
        }
        else 
        {
            if (EquipMagLogic) {
                EquipMagLogic.OpenDraggable();
            }
            if ( EquipItemLogic ) 
            {
                EquipItemLogic.CallOpenDraggable();
            }
        }
        if (EquipMagLogic) {
            EquipMagLogic.CallFunc( nClickId , isPressed );
            OnDrop( null );
        }
        if ( EquipItemLogic ) 
        {
            EquipItemLogic.CallFunc( nClickId , isPressed ,iconMode);
            OnDrop( null );
        }
    }

    void OnDrag( Vector2 delta )
    {  
        // Lets NGUI decide between click and drag by how far this touch moved.
        UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
    }

    void OnDrop( GameObject go )
    {
        if ( go != null)
        {
            // Only drops onto objects named Item0 or BT_Item0 reach CallDrop.
            if ( go.name != "Item0" && go.name != "BT_Item0"  )
            {
                return;
            }
            if (EquipMagLogic) {
                EquipMagLogic.CallDrop( nClickId ) ;
            }
            if (EquipItemLogic) {
                EquipItemLogic.CallDrop( nClickId ) ;
            }
        }
    } 

}
