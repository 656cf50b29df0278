/*
 * Button for one server entry. On Start it takes the next server record from ServerManager and
 * shows its name and state text; a click plays a sound, makes that server current and hides the
 * Panel_SelServer object.
 */
using UnityEngine;
using Data;
using BattleModel;
using Battle;

public class bt_server_infoNear : MonoBehaviour
{
    public UnityEngine.GameObject target;
    public bt_server_infoNear()
    {
    }

    public UILabel name;
    public UILabel status;
    public UISprite BG;
    public ServerInfo theSerInfo = null;
    void Start()
    {
        theSerInfo = ServerManager.Ins.FindNextData();

        SetServerName(theSerInfo.name);
        
        initStatus();
    }

	void OnClick () 
	{
        SoundMag.Ins.Play("AUI5", false, PlayTrackKind.PT_Effect);
        Debug.Log("服务器信息 name:  " + theSerInfo.name);
        ServerManager.Ins.SetNowSerInfo(theSerInfo.id);
        target = GameObject.Find("Panel_SelServer");
        target.SetActive(false);
    }

    public void SetServerName(string i)
    {
        name.text = i;
    }

    public void enable(bool i)
    {
        BoxCollider mBoxCollider = this.GetComponent<BoxCollider>();
        mBoxCollider.enabled = i;
    }

    public void initStatus()
    {
        if (theSerInfo == null)
        {
            Debug.LogError("初始化服务器列表错误");
            return;
        }
        string stat = theSerInfo.GetState();
        status.text = stat;
        if (theSerInfo.status == "4")
        {
            string tmp = name.text;
            // A server with status "4" gets an NGUI colour tag prefixed to its name, and its
            // collider is switched off so it no longer takes clicks.
            name.text = "[9C9C9C]" + tmp;
            enable(false);
        }
    }
}
