/*
 * Pools projectile shots and drives them each frame. Either giveMeAmmoHitEnemy overload reuses an
 * idle pooled shot with the same ammo name, or builds one from an Ammo/ prefab under a shared
 * AmmoDir object, then fills in caster, target and damage data. Shots handed out are staged in a
 * second list and join the main list at the next Update. From then on, Update and LateUpdate
 * advance every used shot, and destorySelf tears the pool down.
 */
using UnityEngine;
using System.Collections.Generic;
using Battle2;

/// <summary>
/// 这个类用来控制投掷物。
/// </summary>
public class xdAmmoMgr : MonoBehaviour
{
    /// <summary>
    /// Parent of every shot object; either request overload creates it when null, and destorySelf
    /// nulls it.
    /// </summary>
    static public GameObject AmmoDir;

    static public xdAmmoMgr Inst;

    /// <summary>
    ///  在不是自动瞄准时可以设置，绑点，下标从零开始
    /// </summary>
    public int bindMount = 0;
    public bool isNormalMount = false;
    /// <summary>
    /// Looks for the object named mainMap and takes its xdAmmoMgr, adding one if it has none;
    /// returns null when no mainMap exists.
    /// </summary>
    public static xdAmmoMgr Instance
    {
        get
        {
            if (!Inst)
            {
                GameObject mainmap = GameObject.Find("mainMap");
                if(mainmap)
                    Inst = mainmap.GetComponent<xdAmmoMgr>();
                if (!Inst && mainmap)
                {
                    Inst = mainmap.gameObject.AddComponent<xdAmmoMgr>();
                }
            }
            return Inst;
        }
    }

    /// <summary>
    /// Destroys the objects and strips of shots in both lists, then empties the lists and nulls
    /// Inst and AmmoDir, so the next Instance access and request rebuild them.
    /// </summary>
    public void destorySelf()
    {
        for (int i = 0; i < mAmmoArray.Count; ++i)
        {
            Destroy(mAmmoArray[i].geroy);
            mAmmoArray[i].destroyAllStrip();
        }
        for (int i = 0; i < mAmmoTempArray.Count; ++i)
        {
            Destroy(mAmmoTempArray[i].geroy);
            mAmmoTempArray[i].destroyAllStrip();
        }
        mAmmoArray.Clear();
        mAmmoTempArray.Clear();
        Inst = null;
        AmmoDir = null;
    }

    public AmmoShot giveMeAmmoHitEnemy(xdBaseRoleLogic caster, xdBaseRoleLogic target, string ammoName, string effectName, float value, fennoTo.xdDamageInfo damageInfo, AmmoShot.HitCallback onHit)
    {
        if (AmmoDir == null)
        {
            AmmoDir = new GameObject("AmmoDir");
        }
       

        // An empty name becomes emptyAmmo, which gets a bare GameObject instead of a loaded
        // prefab.
        if (ammoName == string.Empty)
        {
            ammoName = "emptyAmmo";
        }
        AmmoShot shot = null;
        //先检查回收池有无相同名称
        foreach (AmmoShot cached in mAmmoArray)
        {
            // Only an idle shot with a matching name is reused; the loop breaks right after
            // Remove, so the changed list is not walked further.
            if (cached.ammoName == ammoName && !cached.used)
            {
                shot = cached;
                mAmmoArray.Remove(cached);
                mAmmoTempArray.Add(shot);
                break;
            }
        }



        //创建
        if (shot == null)
        {
            shot = new AmmoShot();
            mAmmoTempArray.Add(shot);
            if ("emptyAmmo" == ammoName)
            {
                shot.geroy = new GameObject();
                shot.geroy.name = "emptyAmmo";
            }
            else
            {
                GameObject prefab = (GameObject)Resources.Load("Ammo/" + ammoName, typeof(GameObject));

                shot.geroy = (GameObject)GameObject.Instantiate(prefab);
                shot.ammoName = ammoName;
            }

            shot.geroy.transform.parent = AmmoDir.transform;
            shot.xdWL = shot.geroy.GetComponent<xdWeaponLogic>();
            if (shot.xdWL)
            {
                shot.xdWL.initWeapon(shot.geroy.transform);
            }
            
        }
        
        // A dead or recycled target is not locked: the shot aims at its foot position, raised to
        // the height of the caster's mount 1, e.g. foot (5,0,3) with mount y 1.5 gives lastPos
        // (5,1.5,3). A null target goes to the else branch and leaves targetLg null.
        if (target && (target.isRoleDead() || target.mRecycleFlag))
        {
            shot.targetLg = null;
            shot.lastPos = target.footMan.transform.position;
 
            shot.lastPos.y = caster.getFootManMount(1).transform.position.y;
        }
        else
        {
            shot.targetLg = target;
        }
        shot.applyManLg = caster;



        shot.isNoTarget = false;
        shot.setParam(effectName, value, damageInfo, onHit);
        // bindMount and isNormalMount return to their defaults after every handout, so a value set
        // for one request does not carry into the next.
        bindMount = 0;
        isNormalMount = false;


        return shot;
    }

    public AmmoShot giveMeAmmoHitEnemy(xdBaseRoleLogic caster, Vector3 startPos, Vector3 targetPos, string ammoName, string effectName, float value, fennoTo.xdDamageInfo damageInfo, AmmoShot.HitCallback onHit)
    {
        if (AmmoDir == null)
        {
            AmmoDir = new GameObject("AmmoDir");
        }
        if (ammoName == string.Empty)
        {
            ammoName = "emptyAmmo";
        }
        AmmoShot shot=null;
        //先检查回收池有无相同名称
        foreach (AmmoShot cached in mAmmoArray)
        {
            if (cached.ammoName == ammoName && !cached.used)
            {
                shot = cached;
                mAmmoArray.Remove(cached);
                mAmmoTempArray.Add(shot);
                break;
            }
        }


        //创建
        if (shot == null)
        {
            shot = new AmmoShot();
            mAmmoTempArray.Add(shot);
            if ("emptyAmmo" == ammoName)
            {
                shot.geroy = new GameObject();
                shot.geroy.name = "emptyAmmo";
            }
            else
            {
                GameObject prefab = (GameObject)Resources.Load("Ammo/" + ammoName, typeof(GameObject));

                shot.geroy = (GameObject)GameObject.Instantiate(prefab);

                shot.ammoName = ammoName;
            }
            
            shot.geroy.transform.parent = AmmoDir.transform;
            shot.xdWL = shot.geroy.GetComponent<xdWeaponLogic>();
            if (shot.xdWL)
            {
                shot.xdWL.initWeapon(shot.geroy.transform);
            }
            
        }
        
        // No role is locked here; the shot gets startPos and targetPos (stored as lastPos) instead
        // of a target role.
        shot.targetLg = null;

        shot.isNoTarget = true;
        //设计源
        shot.applyManLg = caster;

        shot.lastPos = targetPos;

        shot.startPos = startPos;
        shot.setParam(effectName, value, damageInfo, onHit);
        bindMount = 0;
        isNormalMount = false;

        return shot;
    }

    /// <summary>
    /// 通知所有运行中使用此对象。当有敌方为null，当为自己，则丢失目标
    /// </summary>
    public void notifyTargetAlreadyCycle(GameObject footMan)
    {
        // Only used shots in mAmmoArray are checked; a matching target footMan drops the lock, and
        // a matching caster footMan calls applySelfBeCycle.
        foreach (AmmoShot shot in mAmmoArray)
        {
            if (shot.used)
            {
                if (shot.targetLg && shot.targetLg.footMan == footMan)
                {
                    shot.loseLockTarget();
                }
                if (shot.applyManLg && shot.applyManLg.footMan == footMan)
                {
                    shot.applySelfBeCycle();
                }
            }
        }
    }

    void Start()
    {

    }

    void Update()
    {
        // Staged shots are merged before driving, so shots handed out since the last frame are
        // first updated in this frame.
        if (mAmmoTempArray.Count > 0)
        {
            for (int i = 0; i < mAmmoTempArray.Count; ++i)
            {
                mAmmoArray.Add(mAmmoTempArray[i]);
            }
            mAmmoTempArray.Clear();
        }

        foreach (AmmoShot shot in mAmmoArray)
        {//驱动。。
            if (shot.used)
            {
                shot.update(Time.deltaTime);
            }
        }
    }

    void LateUpdate()
    {
        // Only used shots that have strip logic get this late pass, which receives both the
        // absolute time and the frame delta.
        foreach (AmmoShot shot in mAmmoArray)
        {
            if (shot.used && shot.stripLg != null)
            {
              
                shot.updateForLateUp(Time.time, Time.deltaTime);
            }
        }
    }


    /// <summary>
    /// 仓库
    /// </summary>
    private List<AmmoShot> mAmmoArray = new List<AmmoShot>(0);
    /// <summary>
    /// Holds shots handed out since the last Update; destorySelf clears it along with mAmmoArray.
    /// </summary>
    private List<AmmoShot> mAmmoTempArray = new List<AmmoShot>(0);
}
