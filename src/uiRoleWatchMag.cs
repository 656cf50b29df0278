/*
 * Presents a remote player's team of up to five heroes together with the friend actions for that
 * player. openRoleWatch puts the WorldPlayer's own hero in playerListDB slot 0 and its babies in
 * slots 1 onward. With _showWarPower it shows the 3D lineup through openRoleWatchInner plus the
 * add, delete or fight buttons; otherwise it hides the lineup cameras and opens the player's hero
 * straight in the uiRoleWatchInfo panel that Start creates. Clicking a lineup item opens that
 * slot's hero in the same panel. closeRoleWatch releases every model, clears the slots and hides
 * the view; inst points at this object between Awake and OnDestroy.
 */
using UnityEngine;
using App.Babies;
using App.Inventory;
using App.GameFlags;
using AiOrders;
using Attributes;
using Battle;
using BattleModel;
using Equipment;
using Game.Core;

public class uiRoleWatchMag : MonoBehaviour
{
    public GameObject module3DParent;

    /// <summary>
    /// The five-element arrays share playerListDB's slot numbering: 0 for the player, 1 to 4 for
    /// babies.
    /// </summary>
    public GameObject[] roleModuleDir = new GameObject[5];

    public ParticleSystem[] roleModuleStaticFx = new ParticleSystem[5];
    public ParticleSystem[] roleModuleEmptyFx = new ParticleSystem[5];

    public string[] rolePlayName = new string[6];

    public GameObject infoWatcherPreb;

    public static uiRoleWatchMag inst;
    public GameObject roleCamera;
    public GameObject roleModuleDirParent;

    public lgInfoItem[] roleInfoList = new lgInfoItem[5];

    /// <summary>
    /// Model instances per slot, created in openRoleWatchInner and passed to AssetPool.myInst.A in
    /// closeRoleWatch.
    /// </summary>
    private GameObject[] roleObject = new GameObject[5];

    public HeroData[] playerListDB = new HeroData[5];

    private uiRoleWatchInfo infoWatcher;

    public UnityEngine.GameObject applyFriendBtn;
    public UnityEngine.GameObject deleteFriendBtn;
    public UnityEngine.GameObject FightFriendBtn;
    public UILabel labZhandouli;
    /// <summary>
    /// The WorldPlayer being viewed, read by the friend actions and FightFriend; cleared on close
    /// and on destroy.
    /// </summary>
    private WorldPlayer RemoteHeroUUID;

    private bool canFightFriend = false;

    public UILabel DeleteFirendLabel;
    public UILabel AddFriendLabel;
    public UILabel FightFriendLabel;
    public void Awake()
    {
        inst = this;
    }

    void OnDestroy()
    {
        RemoteHeroUUID = null;
        infoWatcherPreb = null;
        inst = null;
    }

    void InitLanguage()
    {
        DeleteFirendLabel.text = LocalizedStrings.Instance.DeleteFriend;
        AddFriendLabel.text = LocalizedStrings.Instance.AddFriend;
        FightFriendLabel.text = LocalizedStrings.Instance.FightFriend;
    }

    void Start()
    {
        if (infoWatcher == null)
        {
            // The detail panel is created once under this path, at local depth -2000 with identity
            // rotation and unit scale.
            Transform _parent = transform.FindChild("50Camera_HeroInfo(2D)/Anchor_Center/Panel_HeroInfo");

            GameObject _ins = (GameObject)Instantiate(infoWatcherPreb);

            _ins.transform.parent = _parent;
            _ins.transform.localPosition = new Vector3(0, 0, -2000f); ;
            _ins.transform.localRotation = Quaternion.identity;
            _ins.transform.localScale = Vector3.one;

            infoWatcher = _ins.GetComponent<uiRoleWatchInfo>();

            if (infoWatcher == null)
            {
                // Adds the component when the prefab lacks it, so infoWatcher is set after this
                // block.
                infoWatcher = _ins.AddComponent<uiRoleWatchInfo>();
            }

            infoWatcher.module3DParent = module3DParent;

            infoWatcher.gameObject.SetActive(false);
            // Hidden together with its parent, matching the pair that uiRoleWatchInfo toggles on
            // open and close.
            infoWatcher.gameObject.transform.parent.gameObject.SetActive(false);
        }

        FightFriendBtn.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        FightFriendBtn.GetComponent<UIButtonMessage>().functionName = "FightFriend";
        FightFriendBtn.GetComponent<UIButtonMessage>().target = gameObject;

        // openRoleWatch and onRoleObjectClick use infoWatcher, so they depend on Start having run
        // before the view is hidden here.
        this.gameObject.SetActive(false);
    }



    public void closeRoleWatch()
    {
        for (int i = 0; i < 5; i++)
        {
            HeroData _roleDB = playerListDB[i];

            // A model exists only for a slot that held a hero when openRoleWatchInner ran, so
            // _roleDB supplies the name passed along with it.
            if (roleObject[i] != null)
            {
                AssetPool.myInst.A(_roleDB.prop.fbxName, roleObject[i]);

                roleObject[i] = null;
            }

            playerListDB[i] = null;
            // Both effects are hidden, whichever one the slot was showing.
            roleModuleStaticFx[i].gameObject.SetActive(false);
            roleModuleEmptyFx[i].gameObject.SetActive(false);
        }

        RemoteHeroUUID = null;

        this.gameObject.SetActive(false);


        SoundMag.Ins.Play("EUI27", false, PlayTrackKind.PT_Effect);
    }


    public void FightFriend()
    {
        Debug.Log("需要和朋友战斗接口");


        PlayerManager.Ins.ComeFrom = 9;
        PlayerManager.Ins.mainState.TryChangeState("fightState");

        BattleInfo _nextInfo = BattleMapDb.Ins.A(ArenaCallbacks.Ins.FightFriendmapID);
        GameObject _foller = GameObject.Find("MainGameLogic");

        if (_foller)
        {
            // Sent in this order: the type value, then the viewed WorldPlayer, then the battle
            // info to load. DontRequireReceiver means a missing handler raises no error, and
            // nothing is sent when no MainGameLogic object exists.
            _foller.SendMessage("SetDuType", 7, SendMessageOptions.DontRequireReceiver);
            _foller.SendMessage("SetPKRole", RemoteHeroUUID, SendMessageOptions.DontRequireReceiver);
            _foller.SendMessage("loadBattleScene", _nextInfo, SendMessageOptions.DontRequireReceiver);
        }
    }


    public void applyAddFriend()
    {
        // Any nonzero result stops the request: 1 shows notice DT51, 2 shows DT101, and other
        // values return with no notice.
        int _res = FriendManager.Ins.A(RemoteHeroUUID.world_uuid);

        if (_res != 0)
        {
            if (_res == 1)
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT51", 0);
            }
            else if (_res == 2)
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT101", 0);
            }
            return;
        }

        if (RemoteHeroUUID != null)
        {
            FriendManager.Ins.b(RemoteHeroUUID.world_uuid);
        }
    }

    public void applyDeleteFriend()
    {
        SoundMag.Ins.Play("EUI28", false, PlayTrackKind.PT_Effect);
        // Deletion happens only through the confirm callback.
        NoticeMsg.Ins.CallNoticeMsg("确定删除此好友?", confirmApplyDeleteFriend); ;
    }

    private void confirmApplyDeleteFriend(bool _bool)
    {
        // A false answer leaves the friendship and buttons unchanged.
        if (!_bool)
        {
            return;
        }
        if (RemoteHeroUUID != null)
        {
            FriendManager.Ins.C(RemoteHeroUUID.world_uuid);
            // After deletion the view offers adding the player instead.
            this.applyFriendBtn.SetActive(true);
            this.deleteFriendBtn.SetActive(false);
        }
    }


    public void openRoleWatch(WorldPlayer RemoteHeroUUIDInfo, bool _showWarPower, bool _showApply, bool _canFightFriend)
    {
        // All five slots are cleared first, so heroes from an earlier view do not linger.
        for (int i = 0; i < 5; i++)
        {
            playerListDB[i] = null;
        }

        this.RemoteHeroUUID = RemoteHeroUUIDInfo;

        playerListDB[0] = RemoteHeroUUID.player;


        // Babies fill slots in list order; two babies land in slots 1 and 2, leaving 3 and 4
        // empty.
        for (int i = 0; i < RemoteHeroUUID.list_baby.Count; i++)
        {
            int index = i + 1;

            playerListDB[index] = RemoteHeroUUID.list_baby[i];
        }

        GameObject AnchorCenterCameraBack = transform.FindChild("30Camera_BG(2D)").gameObject;
        GameObject AnchorCenterCamera = transform.FindChild("40Camera_RoleMode(3D)").gameObject;

        // True shows the lineup with its background and 3D cameras; false shows only the player's
        // own hero in the detail panel.
        if (_showWarPower)
        {
            AnchorCenterCameraBack.SetActive(true);
            AnchorCenterCamera.SetActive(true);

            this.openRoleWatchInner();

            // All three buttons are hidden, then chosen by FriendManager.Ins.B for this player:
            // true offers delete (per _showApply) and fight (per _canFightFriend), false offers
            // add (per _showApply).
            deleteFriendBtn.SetActive(false);
            applyFriendBtn.SetActive(false);
            FightFriendBtn.SetActive(false);

            if (FriendManager.Ins.B(RemoteHeroUUID.world_uuid))
            {
                deleteFriendBtn.SetActive(_showApply);
                FightFriendBtn.SetActive(_canFightFriend);
            }
            else
            {
                applyFriendBtn.SetActive(_showApply);
            }
        }
        else
        {
            // This view must be active before its child detail panel can show.
            this.gameObject.SetActive(true);

            AnchorCenterCameraBack.SetActive(false);
            AnchorCenterCamera.SetActive(false);

            infoWatcher.openRoleInfo(RemoteHeroUUIDInfo.player, rolePlayName);
        }

    }



    private void openRoleWatchInner()
    {
        this.gameObject.SetActive(true);

        for (int i = 0; i < 5; i++)
        {
            // Stop, Simulate(0) and Play restart each slot's effect from its first frame.
            roleModuleStaticFx[i].gameObject.SetActive(true);
            roleModuleStaticFx[i].Stop();
            roleModuleStaticFx[i].Simulate(0.0f);
            roleModuleStaticFx[i].Play();

            if (playerListDB[i] != null)
            {
                HeroData _roleDB = playerListDB[i];

                // The colour prefix array is zero-based while quality starts at 1, so quality 3
                // takes element 2.
                string headStr = LocalizedStrings.Instance.UI_QualityFrontColor[_roleDB.prop.quality - 1] + _roleDB.nickName;
                string lvlStr = "Lv." + _roleDB.lvl;

                roleInfoList[i].SetShow(headStr, lvlStr);

                // The mask panel shows only on baby slots.
                roleInfoList[i].SetMaskPanelShow(_roleDB.prop.role_type == RoleType.RT_BABY);

                // Each item reports clicks to onRoleObjectClick with the slot index set by
                // SetItemId.
                roleInfoList[i].SetUseItemButtonCallBack(this.gameObject, "onRoleObjectClick");

                roleInfoList[i].SetItemId(i);

                roleInfoList[i].SetStars(_roleDB.star, _roleDB.lvl);

                roleInfoList[i].gameObject.SetActive(true);
                roleModuleEmptyFx[i].gameObject.SetActive(false);

                GameObject _roleDir = AssetPool.myInst.A("/ResourcesBundles/Role/", _roleDB.prop.fbxName, false);

                if (_roleDir == null)
                {
                    roleObject[i] = null;
                }
                else
                {
                    ExplorerFlags.g_Explorer = true;
                    roleObject[i] = Instantiate(_roleDir) as GameObject;

                    AssetPool.myInst.A(_roleDB.prop.fbxName);

                    EquipUpgradeInfo gunDB = _roleDB.list_equip[1];

                    fennoTo.exmodeInputTyp inmod;

                    inmod.weaponName = string.Empty;
                    inmod.objParent = roleModuleDir[i];
                    // Lineup models use yangShi 1 and parent to this slot's roleModuleDir entry;
                    // the detail panel uses 3 and module3DParent.
                    inmod.yangShi = 1;
                    inmod.zeroPos = true;

                    if (gunDB != null)
                    {
                        inmod.weaponName = gunDB.data.fbxName;
                    }

                    GameObject _roleSubObj = roleObject[i].transform.Find("lbi").gameObject;

                    // Without the named component on the "lbi" child, the instance goes to
                    // AssetPool.myInst.A and the slot keeps no model.
                    if (_roleSubObj.GetComponent("xdBaseRoleLogic"))
                    {
                        _roleSubObj.SendMessage("initForExplorer", inmod);
                    }
                    else
                    {
                        AssetPool.myInst.A(_roleDB.prop.fbxName, roleObject[i]);
                        roleObject[i] = null;
                    }

                    ExplorerFlags.g_Explorer = false;
                }

            }
            else
            {
                // An empty slot hides its info item and restarts its empty-slot effect instead.
                roleInfoList[i].gameObject.SetActive(false);
                roleModuleEmptyFx[i].gameObject.SetActive(true);

                roleModuleEmptyFx[i].Stop();
                roleModuleEmptyFx[i].Simulate(0.0f);
                roleModuleEmptyFx[i].Play();
            }
        }

        // Concatenating with string.Empty turns the result of RemoteHeroUUID.c() into the label
        // text.
        labZhandouli.text = string.Empty + RemoteHeroUUID.c();
    }


    private void onRoleObjectClick(int[] _int)
    {
        // The first element is the slot index the item received through SetItemId.
        int tID = _int[0];

        if (playerListDB[tID] != null)
        {
            infoWatcher.parentMag = this;
            infoWatcher.openRoleInfo(playerListDB[tID], rolePlayName);
        }

        // Runs whether or not the slot holds a hero.
        roleInfoList[tID].setItemCanUse(true);
    }
}
