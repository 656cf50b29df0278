/*
 * Shows server-supplied bulletins at most once per calendar day, then hands control back through
 * NoticeMsg. IniBulletin drives the flow: ReadLoginData compares a stored timestamp with today,
 * ReadHasBulletin loads locally cached items and collects their Ids, and SendMeHasBulletinList
 * sends those Ids as one comma-separated string. The reply arrives in CB_GetServerShowBullet,
 * which either builds the UI (one prefab per item, with spacer prefabs between items, stacked
 * downward) or ends at once. EndBulletin is the single exit: it destroys the created objects,
 * hides the panel and empties every list, so the next IniBulletin starts from clean state.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using System.IO;
using App.GameFlags;

namespace App.GameFlags
{
    /// <summary>
    /// Record mapped from JSON by LitJson; the public field names must match the keys in the server
    /// reply and in the cache file.
    /// </summary>
    public class BulletinItem
    {
        public int Id;
        public string biaoti;
        public string neirong;
    }
}


public class lgBulletinMag : MonoBehaviour
{

    /// <summary>
    /// Set to true when the request is sent and back to false when the reply arrives.
    /// </summary>
    bool WaitSevBack;
    public GameObject BulletinUIRoot;
    public GameObject bulletinOnePrab;
    public GameObject jiangePrab;

    public GameObject QuitBt;

    /// <summary>
    /// Filled by UpdataSendBulletinList; it holds a single -1 when nothing is cached. Entries are
    /// appended, so EndBulletin must clear it between runs.
    /// </summary>
    List<int> hasBulletinIdList = new List<int>(0);//剩下整版的id

    List<BulletinItem> hasBulletinUilist = new List<BulletinItem>(0);//还未阅读的公告信息
    List<BulletinItem> serverBulletinUilist = new List<BulletinItem>(0);//刚从服务器收到的公告信息

    List<BulletinItem> canBulletinUilist = new List<BulletinItem>(0);//能显示的公告list

    /// <summary>
    /// Appended directly to Application.temporaryCachePath, so the leading slashes supply the path
    /// separator.
    /// </summary>
    public string fileName = "//BulletinLog.txt";

    public string LoginLogName = "//LoginLog.txt";

    public bool NeedAskBulletin = true;
    public bool ShowBulletin = true;


    List<GameObject> bulletinUiObjlist = new List<GameObject>();



    public float IniX = -402;
    /// <summary>
    /// Running vertical cursor for ShowBulletinUI, which lowers it by each item's height and by
    /// jiangeH for each spacer.
    /// </summary>
    public float IniH = 0;
    public float IniZ = -10;
    public float jiangeH = 32;
    /// <summary>
    /// IniBulletin replays these tweens in order and stops at the first null entry.
    /// </summary>
    public UITweener[] showAnimList;
    // Use this for initialization
    void Start()
    {
        
    }

    /// <summary>
    /// A missing cache file is created holding "-1", the marker for "no cached items"; any other
    /// content must be a JSON array of BulletinItem.
    /// </summary>
    void ReadHasBulletin()
    {
        string path = Application.temporaryCachePath + fileName;
        if (!File.Exists(path))
        {
            File.WriteAllText(path, "-1");
        }
        string str = File.ReadAllText(path);
        Debug.Log("ReadHasBulletin path:" + Application.temporaryCachePath + "  str =" + str);

        if (str != "-1")
        {
            hasBulletinUilist = JsonMapper.ToObject<List<BulletinItem>>(str);
        }

        
        UpdataSendBulletinList();
    }

    /// <summary>
    /// Sets ShowBulletin from the stored timestamp. On the first run it records now and shows; if
    /// the stored year, month and day equal today's it hides; otherwise it shows and rewrites the
    /// stamp. For example, stored 23:50 and now 00:10 the next day differ in Day, so the bulletins
    /// are shown.
    /// </summary>
    void ReadLoginData()
    {
        string path = Application.temporaryCachePath + LoginLogName;
        DateTime dt = System.DateTime.Now;
        if (!File.Exists(path))
        {
            File.WriteAllText(path, dt.ToString());
            ShowBulletin = true;
            return;
        }
        string str = File.ReadAllText(path);
        DateTime lastTime = System.DateTime.Parse(str);

        if (lastTime.Year == dt.Year && lastTime.Month == dt.Month && lastTime.Day == dt.Day )
        {
            ShowBulletin = false;
        }
        else
        {
            ShowBulletin = true;
            File.WriteAllText(path, dt.ToString());
        }
    }

    /// <summary>
    /// With no cached items it adds -1, so the server receives the string "-1" rather than an empty
    /// one.
    /// </summary>
    void UpdataSendBulletinList()
    {
        if (hasBulletinUilist == null || hasBulletinUilist.Count <= 0)
        {
            hasBulletinIdList.Add(-1);
            return;
        }
        for (int i = 0; i < hasBulletinUilist.Count; i++)
        {
            hasBulletinIdList.Add(hasBulletinUilist[i].Id);
        }
    }

    /// <summary>
    /// Ids [3,7,12] become "3,7,12". This object and the callback name are stored in
    /// BattleModel.FlowState before the request; CB_GetServerShowBullet clears both.
    /// </summary>
    void SendMeHasBulletinList()
    {
        string str = string.Empty;
        for (int i = 0; i < hasBulletinIdList.Count; i++)
        {
            str += hasBulletinIdList[i].ToString();
            if (i != hasBulletinIdList.Count - 1)
                str += ",";
        }
        BattleModel.FlowState.bulletinobj = this.gameObject;
        BattleModel.FlowState.cb_fun = "CB_GetServerShowBullet";
        BattleModel.ServerRequests.a(str);
    }


    public void CB_GetServerShowBullet(string str)
    {
         Loading.Ins.StopLoading();

        BattleModel.FlowState.bulletinobj = null;
        BattleModel.FlowState.cb_fun = string.Empty;

        serverBulletinUilist.Clear();

        // "-1" from the server resets the cache file and forces ShowBulletin off, so this path
        // always ends in EndBulletin.
        if (str == "-1")
        {
            string path = Application.temporaryCachePath + fileName;
            File.WriteAllText(path, "-1");
            ShowBulletin = false;
        }
        else
        {
            serverBulletinUilist = JsonMapper.ToObject<List<BulletinItem>>(str);
        }

        canBulletinUilist.Clear();
        // Deserialization can yield null, in which case nothing is copied and the UI is built
        // empty.
        if (serverBulletinUilist != null)
        {
            for (int i = 0; i < serverBulletinUilist.Count; i++)
            {
                canBulletinUilist.Add(serverBulletinUilist[i]);
            }
        }

         WaitSevBack = false;



        if (ShowBulletin)
        {
            ShowBulletinUI();
        }
        else
        {
            EndBulletin();
        }
    }

    /// <summary>
    /// Linear search returning the index of the first item with a matching Id, or -1 for a null
    /// list or no match.
    /// </summary>
    int FindIdInList(List<BulletinItem> bulist, int Id)
    {
        int index = -1;
        if (bulist != null)
        {
            for (int i = 0; i < bulist.Count; i++)
            {
                if (bulist[i].Id == Id)
                {
                    index = i;
                    break;
                }
               
            }
        }
        return index;

    }

    /// <summary>
    /// Public entry point. The loading indicator it starts is stopped in CB_GetServerShowBullet,
    /// and the request is sent only when NeedAskBulletin is true.
    /// </summary>
    public void IniBulletin()
    {
        SoundMag.Ins.Play("BG1", true, Battle.PlayTrackKind.PT_BG);


        for (int i = 0; i < showAnimList.Length && showAnimList[i] != null; i++)
        {
            showAnimList[i].Reset();
            showAnimList[i].Play(true);
        }

        ReadLoginData();

        if (ShowBulletin)
        {
            ReadHasBulletin();
            if (NeedAskBulletin)
            {
                SendMeHasBulletinList();
                WaitSevBack = true;
                Loading.Ins.StartLoading();
            }
        }
        else
        {
            EndBulletin();
        }
    }

    /// <summary>
    /// UI objects are destroyed before the panel is hidden. The lists are cleared after NoticeMsg
    /// is notified.
    /// </summary>
    public void EndBulletin()
    {
        ClearbulletinUiObjlist();
        this.gameObject.SetActive(false);
        NoticeMsg.Ins.CB_EndShowBulletin();
        
        hasBulletinIdList.Clear();
        canBulletinUilist.Clear();
        hasBulletinUilist.Clear();
        serverBulletinUilist.Clear();
    }

    /// <summary>
    /// Wires the quit button at runtime, adding a UIButtonMessage if none exists, so that clicking
    /// it calls CB_Quit by name.
    /// </summary>
    void ShowBulletinUI()
    {
        if (QuitBt != null)
        {
            UIButtonMessage bt = QuitBt.GetComponent<UIButtonMessage>();
            if (bt == null)
                bt = QuitBt.AddComponent<UIButtonMessage>();
            bt.target = this.gameObject;
            bt.functionName = "CB_Quit";
        }

        ClearbulletinUiObjlist();

        // Stops at the first null item.
        for (int i = 0; i < canBulletinUilist.Count && canBulletinUilist[i] != null; i++)
        {
              GameObject oneUiObj =  Instantiate(bulletinOnePrab) as GameObject;

              bulletinUiObjlist.Add(oneUiObj);

            lgInfoItem LgI = oneUiObj.GetComponent<lgInfoItem>();
            float UiHeight = 0;
            if (LgI != null)
            {
                string bt = canBulletinUilist[i].biaoti;
                string nr = canBulletinUilist[i].neirong;
                LgI.SetShow(bt, nr);
            }

            Vector3 btScale = LgI.Name.gameObject.transform.localScale;
            Vector3 nrScale = LgI.Data.gameObject.transform.localScale;
            Vector3 hScale = oneUiObj.transform.localScale;
            Vector2 btReScale = LgI.Name.relativeSize;
            Vector2 nrReScale = LgI.Data.relativeSize;

            // Height is the sum of the title and content labels' localScale.y times
            // relativeSize.y. For example, 20×1 + 20×3 = 80, so with IniH at 0 the next item or
            // spacer sits at -80.
            UiHeight = UiHeight +  btScale.y * btReScale.y + nrScale.y * nrReScale.y;

            // Reparenting keeps the world transform and alters localScale, so the prefab's scale
            // is saved first and restored afterwards.
            oneUiObj.transform.parent = BulletinUIRoot.transform;
            oneUiObj.transform.localScale = hScale;
            oneUiObj.transform.localPosition = new Vector3(0, IniH, IniZ);
            IniH -= UiHeight;

            // Spacers go only between items, never after the last one. Each spacer moves the
            // cursor a further jiangeH, for example -80 to -112 with 32.
            if (i < canBulletinUilist.Count - 1)
            {
                GameObject jiange = Instantiate(jiangePrab) as GameObject;
                Vector3 jiangesScale = jiange.transform.localScale;
                jiange.transform.parent = BulletinUIRoot.transform;
                jiange.transform.localScale = jiangesScale;
                jiange.transform.localPosition = new Vector3(IniX, IniH, IniZ);
                IniH -= jiangeH;
                bulletinUiObjlist.Add(jiange);
            }

        }

    }

    /// <summary>
    /// Each object is deactivated and detached before Destroy, because Destroy only takes effect at
    /// the end of the frame. The loop stops at the first null entry.
    /// </summary>
    void ClearbulletinUiObjlist()
    {
        if (bulletinUiObjlist != null)
        {
            for (int i = 0; i < bulletinUiObjlist.Count && bulletinUiObjlist[i] != null; i++)
            {
                bulletinUiObjlist[i].SetActive(false);
                bulletinUiObjlist[i].transform.parent = null;
                Destroy(bulletinUiObjlist[i]);
            }
            bulletinUiObjlist.Clear();
        }
    }



    /// <summary>
    /// Target of the quit button's UIButtonMessage.
    /// </summary>
    public void CB_Quit()
    {
        EndBulletin();
    }

}
