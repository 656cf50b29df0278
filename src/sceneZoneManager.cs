/*
 * Keeps the battle map's terrain, its usable bounds and lists of scene objects, reachable through
 * a static inst that OnDestroy clears only while it still points here. addZoneObject links every
 * object to this manager, but only objects with a foot logic enter zoneRBObjList, and each of them
 * at most once.
 */
using UnityEngine;
using System.Collections.Generic;
using App.Effects;

//场景区域管理 (挂在 mainMap 上): 地形和场景中的对象
public class sceneZoneManager : MonoBehaviour
{
	public static sceneZoneManager inst;
	//地图边框宽度
	public static float MAPFRAME;

	public Terrain terrain;
	//地图可用范围 x: 最小 y: 最大
	public Vector2 noFrameX;
	public Vector2 noFrameY;

	public List<GameObject> choose_zk = new List<GameObject>();
	//场景中的角色
	public List<SceneObject> zoneRBObjList = new List<SceneObject>();
	public List<RigidBodyApplyCheck> applyRBCheckList = new List<RigidBodyApplyCheck>();
	public List<RigidBodyUpdateCheck> applyRBUpdateCheckList = new List<RigidBodyUpdateCheck>();

	void Awake()
	{
		inst = this;
	}

	void OnDestroy()
	{
		if (inst == this)
		{
			inst = null;
		}
	}

	public void addZoneObject(SceneObject obj, bool yw)
	{
		obj.zoneMgr = this;
		if (obj.footLogic != null && !zoneRBObjList.Contains(obj))
		{
			zoneRBObjList.Add(obj);
		}
	}
}
