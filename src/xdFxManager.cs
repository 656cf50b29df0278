/*
 * Pools particle effects for the map and decides each frame which of them play. The inst accessor
 * creates the manager lazily on the mainMap object, then initSelf registers XDPA-named effects
 * placed in the map and chosen zones. applyFx either reuses a free pooled instance of the same
 * prefab or loads and instantiates a new one under the Fx child. The move and clear methods rebind
 * or close effects parented under a given owner. Update recycles closing effects, frees finished
 * ones and plays only used effects near the camera's terrain point.
 */
using System;
using System.Collections.Generic;
using System.Security;
using App.Effects;
using UnityEngine;

public class xdFxManager : MonoBehaviour
{
    /// <summary>
    /// When true, initSelf and Update return at once, and applyFx gives new effects no scene object
    /// and destroys their lbi child; the accessor sets it when no roleInfoGui object exists.
    /// </summary>
    public bool inExplorerMode;
    /// <summary>
    /// Backing instance for inst; destroySelf nulls it so the next inst access builds a fresh
    /// manager.
    /// </summary>
    public static xdFxManager Inst;
    /// <summary>
    /// The mainMap object; applyFx looks up its Fx child to parent new effects.
    /// </summary>
    public GameObject mTerrainObject;
    private Terrain terrain;
    private sceneZoneManager zoneManager;
    /// <summary>
    /// Holds both scene-placed effects and spawned ones; applyFx reuses free entries in place
    /// instead of removing them.
    /// </summary>
    public List<EffectPlayer> fxPoolList = new List<EffectPlayer>(0);
    private List<SceneObject> sceneObjects = new List<SceneObject>(0);

    /// <summary>
    /// Finds or creates mainMap, adds this component, sets explorer mode, and runs initSelf. After
    /// that it ensures an Fx child exists for applyFx to parent into.
    /// </summary>
    public static xdFxManager inst
    {
        get
        {
            if (!Inst)
            {
                GameObject mainMap = GameObject.Find("mainMap");
                if (!mainMap)
                {
                    mainMap = new GameObject("mainMap");
                }

                bool noRoleGui = GameObject.Find("roleInfoGui") == null;

                Inst = mainMap.AddComponent<xdFxManager>();
                Inst.mTerrainObject = mainMap;
                Inst.inExplorerMode |= noRoleGui;
                Inst.initSelf();

                Transform fxRoot = mainMap.transform.FindChild("Fx");
                if (!fxRoot)
                {
                    GameObject fxObject = new GameObject("Fx");
                    fxObject.transform.parent = mainMap.transform;
                }
            }
            return Inst;
        }
    }

    /// <summary>
    /// Linear search matching the effect's root name to the target's name, returning the first hit.
    /// Spawned roots are named by applyFx as resName plus pool index. Returns null for a null
    /// target or when nothing matches.
    /// </summary>
    public EffectPlayer getInPoolFx(GameObject target)
    {
        if (target == null)
        {
            return null;
        }
        for (int k = 0; k < fxPoolList.Count; k++)
        {
            EffectPlayer player = fxPoolList[k];
            if (player.rootObject.name == target.name)
            {
                return player;
            }
        }
        return null;
    }

    /// <summary>
    /// Rebinds to newTarget each pooled effect whose root is a direct child of owner; deeper
    /// descendants are not matched.
    /// </summary>
    public void movePoolList(GameObject owner, GameObject newTarget)
    {
        if (!owner)
        {
            return;
        }
        Transform ownerTrans = owner.transform;
        for (int k = 0; k < fxPoolList.Count; k++)
        {
            EffectPlayer player = fxPoolList[k];
            if (player.rootObject.transform.parent == ownerTrans)
            {
                player.BindToTarget(newTarget);
            }
        }
    }

    /// <summary>
    /// Same as the overload above, limited to effects whose ParticleSystem name contains fxName.
    /// Because the match is a substring test, an empty fxName matches every effect that has one.
    /// </summary>
    public void movePoolList(GameObject owner, string fxName, GameObject newTarget)
    {
        if (!owner)
        {
            return;
        }
        Transform ownerTrans = owner.transform;
        for (int k = 0; k < fxPoolList.Count; k++)
        {
            EffectPlayer player = fxPoolList[k];
            if (player.fx != null && player.rootObject.transform.parent == ownerTrans && player.fx.name.Contains(fxName))
            {
                player.BindToTarget(newTarget);
            }
        }
    }

    /// <summary>
    /// Closes each effect whose root is a direct child of owner, skipping null roots. With
    /// attachBack, AttachToParent is called after Close.
    /// </summary>
    public void clearPoolList(GameObject owner, bool attachBack)
    {
        if (!owner)
        {
            return;
        }
        Transform ownerTrans = owner.transform;
        for (int k = 0; k < fxPoolList.Count; k++)
        {
            EffectPlayer player = fxPoolList[k];
            if (player.rootObject != null && player.rootObject.transform.parent == ownerTrans)
            {
                player.Close();
                if (attachBack)
                {
                    player.AttachToParent();
                }
            }
        }
    }

    /// <summary>
    /// Filtered variant of clearPoolList: only effects with a ParticleSystem whose name contains
    /// fxName, using the same substring rule as movePoolList.
    /// </summary>
    public void clearPoolList(GameObject owner, string fxName, bool attachBack)
    {
        if (!owner)
        {
            return;
        }
        Transform ownerTrans = owner.transform;
        for (int k = 0; k < fxPoolList.Count; k++)
        {
            EffectPlayer player = fxPoolList[k];
            if (player.fx != null && player.rootObject.transform.parent == ownerTrans && player.fx.name.Contains(fxName))
            {
                player.Close();
                if (attachBack)
                {
                    player.AttachToParent();
                }
            }
        }
    }

    void Awake() { }

    /// <summary>
    /// Walks mainMap's direct children, skipping names containing XDEX_ZK. XDEMPTY groups are
    /// searched one level deeper; other children go straight to addFxFromNode. Each non-null zone
    /// in choose_zk is then scanned the same way, with XDEX-named children taking the deeper group
    /// path.
    /// </summary>
    public void initSelf()
    {
        if (inExplorerMode)
        {
            return;
        }

        // Must be set before any newFxSetting call, since each found effect is registered with
        // zoneManager.
        zoneManager = sceneZoneManager.inst;
        terrain = zoneManager.terrain;

        GameObject mainMap = GameObject.Find("mainMap");
        int mapChildCount = mainMap.transform.childCount;
        for (int k = 0; k < mapChildCount; k++)
        {
            GameObject child = mainMap.transform.GetChild(k).gameObject;
            if (child.name.Contains("XDEX_ZK"))
            {
                continue;
            }
            if (child.transform.parent != null && child.transform.parent.name.Contains("XDEX"))
            {
                continue;
            }

            if (child.name.Contains("XDEMPTY"))
            {
                addFxFromChildren(child);
            }
            else
            {
                addFxFromNode(child);
            }
        }

        for (int z = 0; z < sceneZoneManager.inst.choose_zk.Count; z++)
        {
            GameObject zone = sceneZoneManager.inst.choose_zk[z];
            if (zone != null)
            {
                int zoneChildCount = zone.transform.childCount;
                for (int k = 0; k < zoneChildCount; k++)
                {
                    GameObject child = zone.transform.GetChild(k).gameObject;
                    if (child.name.Contains("XDEX"))
                    {
                        addFxFromChildren(child);
                    }
                    else
                    {
                        addFxFromNode(child);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs addFxFromNode on each direct child, so XDPA effects are found up to two levels below
    /// node.
    /// </summary>
    private void addFxFromChildren(GameObject node)
    {
        int childCount = node.transform.childCount;
        for (int k = 0; k < childCount; k++)
        {
            addFxFromNode(node.transform.GetChild(k).gameObject);
        }
    }

    /// <summary>
    /// Registers node itself if its name contains XDPA; otherwise only its direct XDPA-named
    /// children. Deeper descendants are not searched.
    /// </summary>
    private void addFxFromNode(GameObject node)
    {
        if (node.name.Contains("XDPA"))
        {
            newFxSetting(new EffectPlayer(), node);
            return;
        }

        int childCount = node.transform.childCount;
        for (int k = 0; k < childCount; k++)
        {
            GameObject child = node.transform.GetChild(k).gameObject;
            if (child.name.Contains("XDPA"))
            {
                newFxSetting(new EffectPlayer(), child);
            }
        }
    }

    /// <summary>
    /// Tears down the whole pool: clears each player's references, resets its scene object and
    /// destroys its root object. It then empties both lists and destroys this component.
    /// </summary>
    public void destroySelf()
    {
        EffectPlayer player = null;
        for (int j = 0; j < fxPoolList.Count; j++)
        {
            player = fxPoolList[j];
            // Clears every scale slot, up to MAX_SCALEINFO_COUNT.
            for (int k = 0; k < EffectPlayer.MAX_SCALEINFO_COUNT; k++)
            {
                player.baseFxObject[k] = null;
                player.baseFxAnimObject[k] = null;
            }
            if (player.sceneObject != null)
            {
                player.sceneObject.Reset();
            }
            player.fxModule = null;
            player.sceneObject = null;
            player.fx = null;
            player.bindTarget = null;
            player.parentTrans = null;
            player.bindObject = null;
            player.bindObject2 = null;
            player.bindTarget = null;
            player.bindTargetSubSelf = null;
            Destroy(player.rootObject);
            player.rootObject = null;
        }
        fxPoolList.Clear();
        sceneObjects.Clear();
        // Unity defers destroying the component to the end of the frame, but Inst is nulled now,
        // so an inst call made meanwhile already builds a new manager.
        Destroy(Inst);
        Inst = null;
        terrain = null;
        mTerrainObject = null;
        zoneManager = null;
    }

    /// <summary>
    /// Registers a scene-placed effect as in use with playTimes -3, binds it at its current local
    /// position, scale and rotation, and stops it. Update's range test then starts it. In Update's
    /// countdown, -3 only moves away from -1 (to -4, -5 and so on, clamped at -100), so that check
    /// never frees it.
    /// </summary>
    private void newFxSetting(EffectPlayer player, GameObject fxObject)
    {
        player.rootObject = fxObject;
        player.fx = fxObject.GetComponent<ParticleSystem>();
        player.isPlay = player.IsPlaying();
        player.isUsed = true;
        player.playTimes = -3;
        player.bindObject = null;
        player.bindObject2 = null;
        player.parentTrans = null;
        fxPoolList.Add(player);

        player.sceneObject.fxObj = player;
        player.sceneObject.obj = fxObject;
        player.sceneObject.style = SceneObjectKind.staticFx;
        // Registers the effect with the zone manager as a static effect.
        zoneManager.addZoneObject(player.sceneObject, true);

        player.BindFull(null, null, fxObject.transform.localPosition, fxObject.transform.localScale, fxObject.transform.localRotation);
        player.SetPlaying(false);
    }

    /// <summary>
    /// An empty name returns null. Otherwise it first reuses a pooled instance of the same prefab
    /// that is neither in use nor closing. That instance's time, particles and bindings are reset
    /// and it is returned stopped. Only when no such instance exists is a new one loaded and added
    /// to the pool.
    /// </summary>
    public EffectPlayer applyFx(string resName)
    {
        if (resName == string.Empty)
        {
            return null;
        }

        for (int k = 0; k < fxPoolList.Count; k++)
        {
            EffectPlayer pooled = fxPoolList[k];
            if (pooled.fxModule && pooled.fxModule.name == resName && !pooled.isUsed && !pooled.readyClose)
            {
                pooled.isPlay = false;
                pooled.isUsed = true;
                pooled.playTimes = -1;
                pooled.bindObject = null;
                pooled.bindObject2 = null;
                if (pooled.fx)
                {
                    pooled.fx.time = 0f;
                }
                pooled.SetPlaying(false);
                if (pooled.fx)
                {
                    pooled.fx.Clear();
                }
                return pooled;
            }
        }

        string folder;
        // The folder comes from the first eight characters, tested in order with Contains, so the
        // first match wins. For example, Buff_fire01 gives prefix Buff_fir and folder Buff. Names
        // of seven characters or fewer always use Other.
        if (resName.Length > 7)
        {
            string prefix = resName.Substring(0, 8);
            if (prefix.Contains("hit_"))
            {
                folder = "hit";
            }
            else if (prefix.Contains("Buff_"))
            {
                folder = "Buff";
            }
            else if (prefix.Contains("TerBf_"))
            {
                folder = "TerBf";
            }
            else if (prefix.Contains("XDPA_"))
            {
                folder = "XDPA";
            }
            else if (prefix.Contains("Skill_"))
            {
                folder = "Skill";
            }
            else if (prefix.Contains("XDZA_"))
            {
                folder = "XDZA";
            }
            else
            {
                folder = "Other";
            }
        }
        else
        {
            folder = "Other";
        }

        // Tries Par/folder/name first, then Par/name. If both fail, it returns null and adds
        // nothing to the pool.
        GameObject prefab = Resources.Load("Par/" + folder + "/" + resName, typeof(GameObject)) as GameObject;
        if (prefab == null)
        {
            prefab = Resources.Load("Par/" + resName, typeof(GameObject)) as GameObject;
            if (prefab == null)
            {
                return null;
            }
        }

        EffectPlayer player = new EffectPlayer();
        player.rootObject = Instantiate(prefab) as GameObject;
        // Appends the pool count before adding, so the name carries the instance's index; the
        // sixth entry of Skill_a is named Skill_a5.
        player.rootObject.name = resName + fxPoolList.Count.ToString();
        player.fxModule = prefab;
        player.fx = player.rootObject.GetComponent<ParticleSystem>();
        player.isPlay = false;
        player.isUsed = true;
        player.bindObject = null;
        player.bindObject2 = null;
        fxPoolList.Add(player);

        // In explorer mode the prefab must have a direct lbi child, or the lookup throws before
        // the effect is parented.
        if (!inExplorerMode)
        {
            player.sceneObject.fxObj = player;
            player.sceneObject.obj = player.rootObject;
            player.sceneObject.style = SceneObjectKind.staticFx;
        }
        else
        {
            GameObject label = player.rootObject.transform.FindChild("lbi").gameObject;
            Destroy(label);
            player.sceneObject = null;
        }

        // Relies on the Fx child the inst accessor creates. The new effect starts stopped and
        // waits for Update's range check to play it.
        Transform fxRoot = mTerrainObject.transform.FindChild("Fx");
        player.rootObject.transform.parent = fxRoot.transform;
        player.parentTrans = fxRoot;
        player.SetPlaying(false);
        return player;
    }

    void Start() { }

    void LateUpdate() { }

    /// <summary>
    /// Makes three passes over the pool each frame. The first recycles closing effects, counts down
    /// finished ones and refreshes scale. The second decides from camera range which used effects
    /// should play. The third stops whatever is free or was not marked in view.
    /// </summary>
    void Update()
    {
        if (inExplorerMode)
        {
            return;
        }

        EffectPlayer player = null;
        for (int j = 0; j < fxPoolList.Count; j++)
        {
            player = fxPoolList[j];
            // Cleared each frame; only the second pass sets it back, so the third pass sees this
            // frame's visibility.
            player.isView = false;
            // A closing effect is recycled only once all its particles have stopped.
            if (player.readyClose)
            {
                if (player.AllParticlesStopped())
                {
                    player.Recycle();
                }
            }
            else if (player.isUsed)
            {
                // A used, non-looping effect that has stopped counts playTimes down each frame. It
                // is freed and closed on the frame playTimes reaches -1, and the clamp keeps it
                // from running below -100.
                if (!player.IsPlaying() && !player.IsLooping())
                {
                    player.playTimes--;
                    if (player.playTimes == -1)
                    {
                        player.isUsed = false;
                        player.isPlay = false;
                        player.bindObject = null;
                        player.bindObject2 = null;
                        player.Close();
                    }
                    if (player.playTimes < -100)
                    {
                        player.playTimes = -100;
                    }
                }
                player.RefreshScale();
            }
        }

        for (int l = 0; l < fxPoolList.Count; l++)
        {
            player = fxPoolList[l];
            if (player.readyClose)
            {
                continue;
            }
            if (player.isUsed)
            {
                // The effect's height is replaced by 10 before subtracting onTerrainPos. The
                // squared distance is compared with curCamValidRange, so that value is a squared
                // range: 400 admits effects within 20 units. Any layer other than 0 always counts
                // as in range.
                Vector3 offset = player.rootObject.transform.position;
                offset.y = 10f;
                offset -= cameraControl.inst.onTerrainPos;
                if (offset.sqrMagnitude < cameraControl.inst.curCamValidRange || player.rootObject.layer != 0)
                {
                    player.isPlay = true;
                    if (player.isPlay && !player.IsPlaying())
                    {
                        player.SetPlaying(true);
                    }
                    if (player.isUsed)
                    {
                        player.isView = true;
                    }
                }
                else
                {
                    player.isPlay = false;
                }
                // Out of range, only looping effects are stopped; a one-shot already playing runs
                // to its end.
                if (!player.isPlay && player.IsPlaying() && player.IsLooping())
                {
                    player.SetPlaying(false);
                }
            }
        }

        for (int n = 0; n < fxPoolList.Count; n++)
        {
            player = fxPoolList[n];
            if (player.readyClose)
            {
                continue;
            }
            // Anything still playing that is free or was not in view is handled here: free effects
            // are closed, used ones are only paused.
            if (!player.isUsed || !player.isView)
            {
                if (player.IsPlaying())
                {
                    if (!player.isUsed)
                    {
                        player.Close();
                    }
                    else
                    {
                        player.SetPlaying(false);
                    }
                }
            }
        }
    }
}
