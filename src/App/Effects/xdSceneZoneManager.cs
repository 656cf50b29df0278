/*
 * SceneObject pairs a map GameObject with a lazily created label child "lbi" and its collider,
 * grid placement fields, and the sceneZoneManager that RegisterWithZone finds on the "mainMap"
 * object and hands itself to. ZoneCell holds the objects of one zone. RigidBodyApplyCheck and
 * RigidBodyUpdateCheck each add themselves once to a list on sceneZoneManager.inst and remove
 * themselves again, with applyAlready guarding against double entries.
 */
using UnityEngine;
using System.Collections.Generic;

namespace App.Effects
{
	//地图对象
	public class SceneObject{
		
		//对象样式
		public SceneObjectKind style;
		
		//对象引用
		public GameObject obj;
		public footManLogic footLogic;//服务器人物逻辑类
		public EffectPlayer fxObj;//特效逻辑类
		
		//碰撞体
		private Collider mCollider;
		private GameObject mLabelObject;
		public BoxCollider mBoxCld;
		/// <summary>
		/// Shares its cache with BoundsCollider, so either getter fills both fields; an existing
		/// collider on LabelObject is used first, and a BoxCollider is added only when there is
		/// none. If the existing collider is not a BoxCollider, this returns null.
		/// </summary>
		public BoxCollider boxCld{
			get{
				
				if ( !mCollider ) {
					mCollider = LabelObject.collider;
					mBoxCld = LabelObject.GetComponent<BoxCollider>();
				}
				
				if ( !mCollider ) {
					mCollider = LabelObject.AddComponent<BoxCollider>();
					mBoxCld = mCollider.GetComponent<BoxCollider>();
				}
				
				return mBoxCld;
			}
		}
		public Collider BoundsCollider{
			get{
				
				if ( !mCollider ) {
					mCollider = LabelObject.collider;
					mBoxCld = LabelObject.GetComponent<BoxCollider>();
				}
				
				if ( !mCollider ) {
					mCollider = LabelObject.AddComponent<BoxCollider>();
					mBoxCld = mCollider.GetComponent<BoxCollider>();
				}
				
				return mCollider;
			}
		}
		
		/// <summary>
		/// Looks up a child named "lbi" under obj and creates an empty one at zero local position
		/// if it is missing; obj must be set.
		/// </summary>
		public GameObject LabelObject{
			get{
				
				if ( !mLabelObject ){
					Transform lt = obj.transform.FindChild("lbi");
					if ( lt ) mLabelObject = lt.gameObject;
				}
				
				if ( !mLabelObject ) {
					mLabelObject = new GameObject();
					mLabelObject.name = "lbi";
					mLabelObject.transform.parent = obj.transform;
					mLabelObject.transform.localPosition = Vector3.zero;
				}
				return mLabelObject;
			}
		}
		
		//父级列表
		public ZoneCell parentList;
		
		//域
		//所属场景
		public sceneZoneManager zoneMgr;
		
		public int xStartZone;
		public int zStartZone;
		public int inGridXWidth = -1,inGridYHeight = -1;
		
		//在大的网格类型id
		public int inGridZoneGroup;
		
		//在小网格左右顶点id
		public int inGridX = -1,inGridY = -1;
		
		public bool openViewWithTargetOffset;
		public Vector3 viewWithTargetOffset = Vector3.zero;
		
		public float radRange;//建筑物隐藏半径 , 对象销毁延迟
		
		public bool isLive;//是否永久存储
		public bool mIsLiveLive;//是否永久存储

		public List<PathGrid> buildBlockList = new List<PathGrid>(0);
		
		//隐藏时长
		public float deleteAge;
		
		
		public SceneObject(){
			inGridX = -1;inGridY = -1;
			inGridXWidth = -1;inGridYHeight = -1;
		}
		
		//Dispose
		public void Reset(){
			obj = null;
			footLogic = null;
			fxObj = null;
			mCollider = null;
			mLabelObject = null;
			mBoxCld = null;
			parentList = null;
			zoneMgr = null;
			buildBlockList.Clear();
		}
		
		
		//初始化
		public void RegisterWithZone( bool yw ){
			
			// The manager is looked up through the "mainMap" object only when zoneMgr is null or
			// destroyed, and is reused after that.
			if ( !zoneMgr ){
				
				GameObject lo = GameObject.Find("mainMap");
				zoneMgr = lo.GetComponent<sceneZoneManager>();
				
			}
			
			zoneMgr.addZoneObject( this,yw );
		}
	}
	
	//地图显隐控制
	//仅数据
	public class ZoneCell{
		/// <summary>
		/// Empties objList without replacing the list.
		/// </summary>
		public void A(){
			objList.Clear();
		}
		public int zoneId;
		public Vector2 rangeX;
		public Vector2 rangeZ;
		public List<SceneObject> objList = new List<SceneObject>(0);
	}
	
	//寻路检测管理组件， 墙体检查
	public class RigidBodyApplyCheck{
		
		//是否已经停在网格内
		public bool applyAlready;
		//是否已经申请找出能移动
		public bool applyAccpet;
		
		//进入申请队列
		public void RegisterApply(){
			
			// applyAlready keeps the object from being added to the list twice; UnregisterApply
			// resets it so a later RegisterApply adds it again.
			if ( applyAlready ) return;
			
			applyAlready = true;
			applyAccpet = false;
			
			sceneZoneManager.inst.applyRBCheckList.Add( this );
		}
		//执行过
		public void UnregisterApply(){
			
			applyAlready = false;
			applyAccpet = false;
			
			sceneZoneManager.inst.applyRBCheckList.Remove( this );
		}
		
	}
	
	
	
	//区域更新检查辅助类
    public class RigidBodyUpdateCheck
    {

        //是否已经停在网格内
        public bool applyAlready;
        //是否已经申请找出能移动
        public bool applyAccpet;

        //进入申请队列
        public void RegisterUpdateApply()
        {

            // Same guard as RigidBodyApplyCheck, applied to applyRBUpdateCheckList.
            if (applyAlready) return;

            applyAlready = true;
            applyAccpet = false;

            sceneZoneManager.inst.applyRBUpdateCheckList.Add(this);
        }
        //执行过
        public void UnregisterUpdateApply()
        {
            applyAlready = false;
            applyAccpet = false;

            sceneZoneManager.inst.applyRBUpdateCheckList.Remove(this);
        }
    }
}
