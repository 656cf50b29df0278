/*
 * Hides each GameObject in startAutoClose when IniObjShow is called, skipping null slots.
 */
using UnityEngine;

public class autoCloseUI : MonoBehaviour {

    public GameObject[] startAutoClose;


    public void IniObjShow()
    {
        // startAutoClose must be non-null; only its entries are null-checked.
        for (int i = 0; i < startAutoClose.Length; i++)
        {
            GameObject obj = startAutoClose[i];
            if (obj != null)
            {
                obj.SetActive(false);
            }
        }
    }

}
