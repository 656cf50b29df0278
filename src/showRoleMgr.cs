/*
 * Shows one hero model in a preview view. load3DModel instantiates the hero's prefab from
 * AssetPool, and setVisible and DestroyModel return it to the pool when it is replaced or hidden.
 * Outside test mode, setup, rotation and teardown are sent as messages to the model's lbi child;
 * in test mode the object is parented, positioned and rotated here directly. The static Instance
 * is assigned in Awake, so it is null until a component has woken.
 */
using UnityEngine;
using System;
using App.Inventory;
using App.Babies;
using Equipment;
using Battle;
using App.GameFlags;
using BattleModel;
using Attributes;
using Game.Core;

public class showRoleMgr : MonoBehaviour
{
	[HideInInspector]
	public GameObject curObj;

	public GameObject objParent;

	public bool bIsTestMode = false;

	/// <summary>
	/// Keeps the model through one setVisible(false) call, which then resets this flag to false.
	/// </summary>
	public bool dontDelete = false;

	private bool hasUpdated = false;

	private float rotationAngle = 0f;

	private static showRoleMgr instance = null;

	private HeroData currentHero = null;

	private string currentFbxName = string.Empty;

	public static showRoleMgr Instance
	{
		get
		{
			return showRoleMgr.instance;
		}
	}

	private void Awake()
	{
		showRoleMgr.instance = this;
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (this.hasUpdated == false)
		{
			this.hasUpdated = true;
		}
	}

	private void OnDrag(Vector2 delta)
	{
		if ((UnityEngine.Object)this.curObj != (UnityEngine.Object)null)
		{
			if (this.bIsTestMode)
			{
				// The angle accumulates the negated horizontal drag and wraps into 0 to 360. An
				// angle of 10 dragged by 30 becomes -20 and then 340.
				this.rotationAngle += -delta.x;
				if (this.rotationAngle > 360f)
				{
					this.rotationAngle -= 360f;
				}
				if (this.rotationAngle < 0f)
				{
					this.rotationAngle = 360f + this.rotationAngle;
				}
				Quaternion quaternion = Quaternion.AngleAxis(this.rotationAngle, Vector3.up);
				// A zero-degree rotation about the right axis is the identity, so only the yaw
				// takes effect.
				Quaternion quaternion2 = Quaternion.AngleAxis(0f, Vector3.right);
				this.curObj.transform.localRotation =  quaternion2* quaternion;
			}
			else
			{
                this.curObj.transform.Find("lbi").SendMessage("explorerModeRotRole", -delta.x);
			}
		}
	}

	public bool load3DModel(HeroData hero, bool forceReload)
	{
		this.setVisible(true);
		if (hero == null)
		{
			Debug.LogError("创建角色模型不能为null");
			return false;
		}
		// The same hero object with a live model and no forced reload reuses the existing object.
		if (!forceReload && this.currentHero == hero && this.currentHero.prop.quality == hero.prop.quality && (UnityEngine.Object)this.curObj != (UnityEngine.Object)null)
		{
			this.curObj.SetActive(true);
			this.curObj.transform.Find("lbi").SendMessage("explorerModeSetActive");
			return true;
		}
		if (!this.bIsTestMode)
		{
			if ((UnityEngine.Object)this.curObj != (UnityEngine.Object)null)
			{
				// Activated first because Unity does not deliver SendMessage to inactive objects,
				// so DestroySelf would otherwise not reach it.
				this.curObj.SetActive(true);
				this.curObj.transform.Find("lbi").SendMessage("DestroySelf");
				this.DestroyModel();
				this.curObj = null;
				this.currentHero = null;
			}
		}
		string fbxName = hero.prop.fbxName;
		GameObject prefab = AssetPool.myInst.A("/ResourcesBundles/Role/", fbxName, false);
		if ((UnityEngine.Object)prefab == (UnityEngine.Object)null)
		{
			return false;
		}
		// Set while the model is created and configured, and cleared before returning true; the
		// prefab failure path returns before it is set.
		ExplorerFlags.g_Explorer = true;
		this.curObj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		AssetPool.myInst.A(fbxName);
		this.currentFbxName = fbxName;
		// Index 1 of list_equip is treated as the weapon; its fbxName goes to the model setup, or
		// the name stays empty when that slot is null.
		EquipUpgradeInfo weapon = hero.list_equip[1];
		fennoTo.exmodeInputTyp exmodeInputTyp = default(fennoTo.exmodeInputTyp);
		exmodeInputTyp.weaponName = string.Empty;
		exmodeInputTyp.objParent = this.objParent;
		exmodeInputTyp.yangShi = 0;
		exmodeInputTyp.zeroPos = false;
		if (weapon != null)
		{
			exmodeInputTyp.weaponName = weapon.data.fbxName;
		}
		if (!this.bIsTestMode)
		{
			GameObject gameObject = this.curObj.transform.Find("lbi").gameObject;
			if ((UnityEngine.Object)gameObject.GetComponent("xdBaseRoleLogic"))
			{
				gameObject.SendMessage("initForExplorer", exmodeInputTyp);
			}
			else
			{
				// Without xdBaseRoleLogic the instance goes back to the pool and curObj is
				// cleared, yet the method still returns true and records the hero.
				AssetPool.myInst.A(fbxName, this.curObj);
				this.curObj = null;
			}
		}
		else
		{
			this.curObj.transform.parent = this.objParent.transform;
			this.curObj.transform.localPosition = Vector3.zero;
			this.curObj.transform.localScale = Vector3.one;
			this.curObj.transform.Rotate(new Vector3(0f, -180f, 0f));
		}
		ExplorerFlags.g_Explorer = false;
		this.currentHero = hero;
		return true;
	}

	public void setVisible(bool visible)
	{
		if (visible)
		{
			if ((UnityEngine.Object)this.curObj != (UnityEngine.Object)null)
			{
				this.curObj.SetActive(true);
			}
		}
		else
		{
			if (!this.dontDelete && (UnityEngine.Object)this.curObj != (UnityEngine.Object)null)
			{
				this.curObj.SetActive(true);
				this.curObj.transform.Find("lbi").SendMessage("DestroySelf");
				this.DestroyModel();
				this.curObj = null;
			}
			// Reset on every hide, so dontDelete covers only one call.
			this.dontDelete = false;
		}
		base.gameObject.SetActive(visible);
		if (visible && (UnityEngine.Object)this.curObj != (UnityEngine.Object)null)
		{
			this.curObj.transform.Find("lbi").SendMessage("explorerModeSetActive");
		}
	}

	public void DestroyModel()
	{
		if ((UnityEngine.Object)this.curObj != (UnityEngine.Object)null)
		{
			// The model is detached and reset, then handed back to the pool under the name it was
			// loaded with; callers clear curObj themselves.
			this.curObj.transform.parent = null;
			this.curObj.transform.localPosition = Vector3.zero;
			AssetPool.myInst.A(this.currentFbxName, this.curObj);
		}
	}
}
