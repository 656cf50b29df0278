/*
 * Shows a detail panel for one HeroData. openRoleInfo fills the HeroInfo component found in Awake,
 * wires the close button, activates the panel and its parent, and plays a TweenScale forward. When
 * that tween ends, onOpenRoleInfoFinished instantiates the hero's model under module3DParent,
 * queues one animation step per rolePlayName entry, and sizes the 3D camera's viewport to the
 * screen's aspect ratio. Dragging rotates the model. closeRoleInfo passes the instance to
 * AssetPool.myInst.A, clears the hero, and plays the tween in reverse before hiding everything.
 */
using UnityEngine;
using App.Babies;
using App.Inventory;
using Equipment;
using Game.Core;

public class uiRoleWatchInfo : MonoBehaviour
{
    /// <summary>
    /// Set by onOpenRoleInfoFinished and non-null only while a model is on show; OnDragModuleBox
    /// and closeRoleInfo check it before use.
    /// </summary>
    private UnityEngine.GameObject roleObject;
    private HeroData watchPlayerDB;
    private HeroInfo heroInfoBase;
    private UnityEngine.GameObject level3DResource;

    private UISprite navigationMark;
    private UnityEngine.Camera AnchorCenter2Camera;
    private UnityEngine.Camera AnchorCenter3Camera;

    /// <summary>
    /// Normalized viewport rects for the 3D camera, chosen in onOpenRoleInfoFinished from the 2D
    /// camera's aspect ratio.
    /// </summary>
    private Rect cameraRect_16_28 = new Rect(0.188f, 0.303f, 0.27f, 0.46f);
    private Rect cameraRect_16_18 = new Rect(0.086f, 0.306f, 0.359f, 0.457f);
    private Rect cameraRect_16_20 = new Rect(0.132f, 0.306f, 0.319f, 0.457f);

    public GameObject module3DParent;
    public uiRoleWatchMag parentMag;

    public string[] rolePlayName;

    public void Awake()
    {
        this.heroInfoBase = this.GetComponent<HeroInfo>();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void openRoleInfo(HeroData _roleDB, string[] _rolePlayName)
    {
        if (_roleDB == null)
        {
            return;
        }

        watchPlayerDB = _roleDB;
        rolePlayName = _rolePlayName;

        UIButtonMessage closButtonMsg = heroInfoBase.CloseButton.GetComponent<UIButtonMessage>();

        // Routes the close button's UIButtonMessage to closeRoleInfo on this object, alongside the
        // HeroInfo callback set below.
        closButtonMsg.functionName = "closeRoleInfo";
        closButtonMsg.target = this.gameObject;


        heroInfoBase.SetRoleProp(watchPlayerDB);

        // Quality is one-based in the data and passed zero-based; a level-12 hero's name reads
        // "Lv.12 " followed by the nickname.
        heroInfoBase.SetHeroName("Lv." + watchPlayerDB.lvl + " " + watchPlayerDB.NickName, watchPlayerDB.prop.quality - 1, watchPlayerDB.qualityLvl);

        heroInfoBase.setDragEvent(new HeroInfoModuleEvent.ModuleDragHandler(OnDragModuleBox));

        heroInfoBase.SetButtonCallBack(closeBtnCallBack);

        this.gameObject.SetActive(true);
        this.gameObject.transform.parent.gameObject.SetActive(true);

        TweenScale tweener = this.gameObject.GetComponent<TweenScale>();

        if (tweener != null)
        {
            tweener.Play(true);
            // The model is built only from this onFinished handler, so with no TweenScale on this
            // object no model appears.
            tweener.Reset();

            tweener.onFinished = onOpenRoleInfoFinished;
        }

    }

    public void closeRoleInfo()
    {
        if (roleObject != null)
        {
            // prop.fbxName is read before watchPlayerDB is cleared, because that name goes with
            // the instance to AssetPool.myInst.A.
            AssetPool.myInst.A(watchPlayerDB.prop.fbxName, roleObject);
        }

        watchPlayerDB = null;
        roleObject = null;


        TweenScale tweener = this.gameObject.GetComponent<TweenScale>();

        tweener.Play(false);
        tweener.Reset();

        // Hiding waits for the reverse tween; watchPlayerDB is already null, so a late
        // onOpenRoleInfoFinished builds nothing.
        tweener.onFinished = ClosePanelCallback;
    }

    void ClosePanelCallback(UITweener tweener)
    {
        this.gameObject.SetActive(false);
        this.gameObject.transform.parent.gameObject.SetActive(false);
    }



    //  等待动画播放完成之后开启 因为ngui 的问题 此动画就算在预制体 在enable 时 启动 也没法正常使用
    public void onOpenRoleInfoFinished(UITweener _tweener)
    {
        if (watchPlayerDB != null)
        {
            UnityEngine.GameObject _roleDir = AssetPool.myInst.A("/ResourcesBundles/Role/", watchPlayerDB.prop.fbxName, false);

            if (_roleDir != null)
            {
                // The flag is true only while the model is instantiated and set up, and is reset
                // to false after either branch.
                ExplorerFlags.g_Explorer = true;

                roleObject = Instantiate(_roleDir) as GameObject;

                AssetPool.myInst.A(watchPlayerDB.prop.fbxName);

                // Equipment slot 1 supplies the weapon model name; an empty slot leaves weaponName
                // empty.
                EquipUpgradeInfo gunDB = watchPlayerDB.list_equip[1];

                fennoTo.exmodeInputTyp inmod;

                inmod.weaponName = string.Empty;
                inmod.objParent = module3DParent;
                inmod.yangShi = 3;
                inmod.zeroPos = true;

                if (gunDB != null)
                {
                    inmod.weaponName = gunDB.data.fbxName;
                }

                GameObject _roleSubObj = roleObject.transform.Find("lbi").gameObject;

                // The component is looked up by name on the "lbi" child; without it, the instance
                // goes to AssetPool.myInst.A and both references are cleared, so drag and close
                // skip it.
                if (_roleSubObj.GetComponent("xdBaseRoleLogic"))
                {
                    level3DResource = _roleSubObj;

                    if (level3DResource != null)
                    {
                        AnimPlayData _teamAct = new AnimPlayData();
                        _teamAct.useRoot3 = true;
                        for (int i = 0; i < rolePlayName.Length; i++)
                        {
                            AnimFxStep _playAct = new AnimFxStep();
                            _playAct.playAnimName = rolePlayName[i];
                            _playAct.playPotList = null;
                            _playAct.playFxList = null;

                            _teamAct.Steps.Add(_playAct);
                        }

                        level3DResource.SendMessage("explorerModeSetAct", _teamAct);
                    }

                    _roleSubObj.SendMessage("initForExplorer", inmod);
                }
                else
                {
                    AssetPool.myInst.A(watchPlayerDB.prop.fbxName, roleObject);
                    roleObject = null;
                    level3DResource = null; 
                }

                ExplorerFlags.g_Explorer = false;
            }
            // Both cameras are found once: the 2D camera three parents above this transform, and
            // the 3D camera on module3DParent's parent.
            if (AnchorCenter2Camera == null)
            {
                AnchorCenter2Camera = transform.parent.parent.parent.GetComponent<UnityEngine.Camera>();
                AnchorCenter3Camera = module3DParent.transform.parent.GetComponent<UnityEngine.Camera>();
            }
            // For example, 1920x1080 gives about 1.78 and picks cameraRect_16_28; 1280x800 gives
            // 1.6 and picks cameraRect_16_20; 1024x768 gives about 1.33 and picks
            // cameraRect_16_18.
            if (AnchorCenter2Camera.aspect > 1.7f)
            {
                AnchorCenter3Camera.rect = cameraRect_16_28;
            }
            else if (AnchorCenter2Camera.aspect > 1.49f)
            {
                AnchorCenter3Camera.rect = cameraRect_16_20;
            }
            else
            {
                AnchorCenter3Camera.rect = cameraRect_16_18;
            }

        }
    }

    private void closeBtnCallBack(bool _bool)
    {
        if (_bool)
        {
            closeRoleInfo();
        }
    }


    void OnDragModuleBox(Vector2 _delta)
    {
        if (roleObject != null)
        {
            // The horizontal drag is negated, so dragging right sends a negative value.
            roleObject.transform.Find("lbi").SendMessage("explorerModeRotRole", -_delta.x);
        }
    }
}
