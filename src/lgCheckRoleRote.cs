/*
 * Turns a drag on this object into rotation of a role shown under curObj.
 */
using UnityEngine;

public class lgCheckRoleRote : MonoBehaviour
{
    public GameObject curObj = null;

    void OnDrag(Vector2 delta)
    {
        if (curObj)
        {
            // The search includes curObj itself, and only the first object named lbi receives the
            // message.
            Transform[] trans = curObj.GetComponentsInChildren<Transform>();
            foreach (Transform t in trans)
            {
                if (t.gameObject.name == "lbi")
                {
                    // The horizontal delta is negated, so the rotation runs opposite to the drag.
                    t.gameObject.SendMessage("explorerModeRotRole", -delta.x);
                    break;
                }
            }
        }
    }
}
