using UnityEngine;

/// <summary>
/// Clicking the horn strip opens the input board held by xiaoLaBaShowMgr on "MainGameLogic".
/// </summary>
public class xiaoLaBaInner : MonoBehaviour
{
    private xiaoLaBaShowMgr call; //喇叭显示总管理

    /** 在状态时被点击 */
    void OnClick()
    {
        // Clicks before Start has run are ignored because call is still null.
        if (call != null)
        {
            SoundMag.Ins.Play("EUI10", false, Battle.PlayTrackKind.PT_Effect);
            call.msgInputBoard.showBox();
        }
    }

    // Use this for initialization
    void Start()
    {
        call = GameObject.Find("MainGameLogic").gameObject.GetComponent<xiaoLaBaShowMgr>();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
