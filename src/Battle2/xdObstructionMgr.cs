/*
 * Tracks obstruction zones built from scene objects, each carrying effects spawned from its
 * children. addObstruction accepts a zone only when its object name holds the next list index.
 * Either setObstructionHidden overload hides one zone, closing its effects and lifting its static
 * block in the path-finding grid. The manager lives as a component on MainGameLogic.
 */
using UnityEngine;
using System.Collections.Generic;
using App.Effects;
using Battle2;

namespace Battle2
{
    public class ObstructionZone
    {
        public SceneObject zoneObj;

        private bool hasInit;

        public List<EffectPlayer> fxList = new List<EffectPlayer>(0);

        public void Initialize(SceneObject inZoneObj)
        {
            hasInit = true;
            zoneObj = inZoneObj;


            //init fxSpot
            int childs = zoneObj.obj.transform.childCount;

            Transform childT = null;
            EffectPlayer lodfx = null;

            for (int i = 0; i < childs; i++)
            {
                childT = zoneObj.obj.transform.GetChild(i);

                // A child named lbi gets no effect; every other child's name is used as the name
                // of the effect spawned under the zone object.
                if (childT.gameObject.name == "lbi")
                {
                    continue;
                }

                lodfx = EffectPlayer.Spawn(childT.gameObject.name, zoneObj.obj, true, -1);

                if (lodfx != null)
                {
                    fxList.Add(lodfx);
                }
            }
        }

        public void Hide()
        {
            // Hide acts once per Initialize: afterwards hasInit is false, so later calls do
            // nothing while the zone stays in the manager's list.
            if (!hasInit)return;
            for (int i = 0; i < fxList.Count; i++)
            {
                EffectPlayer fx = fxList[i];
                fx.Close();
            }

            fxList.Clear();

            xdAIGridPathFind.Instance.setBuildStaticGridBlock(zoneObj, false);

            hasInit = false;
        }
    }
}

public class xdObstructionMgr : MonoBehaviour
{
    public static xdObstructionMgr Inst;

    public static xdObstructionMgr Instance
    {
        get
        {
            // The lookup runs only while no instance is cached; it reuses the component on
            // MainGameLogic or adds one there.
            if (null == Inst)
            {
                GameObject inGO = GameObject.Find("MainGameLogic");
                if (inGO)
                    Inst = inGO.GetComponent<xdObstructionMgr>();
                if (null == Inst)
                    Inst = inGO.gameObject.AddComponent<xdObstructionMgr>();
            }
            return Inst;
        }
    }

    public List<ObstructionZone> obstructionList = new List<ObstructionZone>(0);

    void Start()
    {
    }

    void Update()
    {
    }

    public void destroySelf()
    {
        for (int i = 0; i < obstructionList.Count; i++)
        {
            ObstructionZone _obstructionObj = obstructionList[i];
            // Drops each zone's effect references without closing them, then empties the zone
            // list; clearing Inst makes the next Instance access search again.
            _obstructionObj.fxList.Clear();   
        }

        obstructionList.Clear();

        if (Inst)
        {
            Inst = null;
        }
    }

    public void addObstruction(SceneObject zoneObj)
    {
        GameObject go = zoneObj.obj;
        // Zones must arrive in order: with two zones stored, the name must contain _2, otherwise
        // the object is ignored.
        string _len = "_" + obstructionList.Count;
        if (go.name.Contains(_len))
        {
            ObstructionZone _obstructionObj = new ObstructionZone();
            _obstructionObj.Initialize(zoneObj);
            obstructionList.Add(_obstructionObj);
        }
    }

    /// <summary>
    /// 隐藏指定名称的obstructionObj
    /// </summary>
    /// <param name="objName">Object name.</param>
    public void setObstructionHidden(string objName)
    {
        for (int i = 0; i < obstructionList.Count; i++)
        {
            ObstructionZone _obstructionObj = obstructionList[i];
            if (_obstructionObj.zoneObj.obj.name == objName)
            {
                _obstructionObj.Hide();
                break;
            }
        }
    }

    /// <summary>
    /// 隐藏指定下标的obstructionObj
    /// </summary>
    /// <param name="index">Index.</param>
    public void setObstructionHidden(int index)
    {
        // The index is one-based: 1 hides the first zone, while 0 or anything above the count is
        // ignored.
        index--;
        if (index < obstructionList.Count && index > -1)
        {
            ObstructionZone _obstructionObj = obstructionList[index];
            _obstructionObj.Hide();
        }
    }
}
