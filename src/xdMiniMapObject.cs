/*
 * Places one marker per role on the minimap and keeps it in step with that role's ground position.
 * Marker textures and the list of alpha-controlled objects are static: Awake loads them once, and
 * DestroySelf resets them for every instance. showMark must run first to find the GUI objects.
 * newMark then builds the marker and measures the minimap rectangle, setMarkStyle picks its
 * texture, and UpdateSelf maps the role's world x/z into that rectangle. Warning effects can be
 * spawned at the marker or at a mapped world position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using App.Effects;

//地图和小地图中保留的信息联系
public class xdMiniMapObject : MonoBehaviour {

	//=========================================静态定义
	public enum MarkStyle {
		mnEnemy,
		mnEnemyJingying,
		mnAlliance,
		mnEnemyBoss,
		mnSelf,
		mnBase,
		mnTower
	};

	//地面箭头警告类型
	public enum HighlightKind {
		hlWarning,
		hlRed,
		hlGreen
	};

	public static Texture2D markStyleBase = null;
	public static Texture2D markStyleTower = null;
	public static Texture2D markStyleSelf = null;
	public static Texture2D markStyleAlliance = null;
	public static Texture2D markStyleEnemyBing = null;
	public static Texture2D markStyleEnemyJingying = null;
	public static Texture2D markStyleEnemyBoss = null;
	/// <summary>
	/// Holds the minimap box, added first while the list is empty, followed by each marker newMark
	/// creates. setMiniMapAlpha changes the _Color alpha of every entry.
	/// </summary>
	public static List<GameObject> MiniMapObjectList = new List<GameObject>(0);
	/// <summary>
	/// setMarkStyle does nothing while this is null, and DestroySelf clears it.
	/// </summary>
	public static xdBaseRoleLogic markPlayer = null;

	//=========================================静态定义
	private MarkStyle markStyleSelfNow = MarkStyle.mnEnemy;
	/// <summary>
	/// x is the lower y edge and y the upper y edge of the minimap rectangle in world space, both
	/// set by newMark.
	/// </summary>
	private Vector2 which = new Vector2(0, 0);	
	/// <summary>
	/// x is the left x edge and y the right x edge of the same rectangle.
	/// </summary>
	private Vector2 which2d = new Vector2(0, 0);	//关键的左右、上下点
	/// <summary>
	/// Width and height of that rectangle, used to scale a 0–1 map fraction into minimap units.
	/// </summary>
	private float ratioWidth; 	//小地图周围亮框的关系
	private float ratioHight;
	
	private GameObject boxMini;	//boxMiniMap
	
	public bool showMini = true;
	/// <summary>
	/// Lets only the first Awake after start or after DestroySelf set the minimap to alpha 0.
	/// </summary>
	public static bool initAlpha = false;
	
	private GameObject markSelfPoint;
	private MeshRenderer markSelfPointRender;
	private GameObject guiGroup = null;
	private GameObject miniMap = null;	//miniMapDir
	private xdBaseRoleLogic selfLogic;
	
	private sceneZoneManager szmNow;

	//=============================================小地图整体alpha
	private static float currentAlpha = 1.0f;
	public static void setMiniMapAlpha(float alpha) {
		currentAlpha = alpha;
		// When nothing is registered yet, the box is looked up under the GUI root so that the
		// alpha still reaches it.
		if (MiniMapObjectList.Count < 1) {
			GameObject UiRootGui = GameObject.Find("GUI");
			GameObject boxMiniMap = UiRootGui.transform.Find("miniMapDir/XD_MiniMap").gameObject;
			MiniMapObjectList.Add(boxMiniMap);
		}
		for (int i = 0; i < MiniMapObjectList.Count; ++i) {
			GameObject miniP = MiniMapObjectList[i];
			// Reading the colour first keeps its RGB and changes only the alpha.
			Color col = miniP.renderer.material.GetColor("_Color");
			col.a = alpha;
			miniP.renderer.material.SetColor("_Color", col);
		}
	}
	public static void setMiniMapHighWarning(xdBaseRoleLogic rt, HighlightKind lhPos) {
		rt.mMiniMap.setMiniMapHighWarningInner(lhPos);
	}
	public static void setMiniMapHighWarningPos(xdBaseRoleLogic rt, HighlightKind lhPos, Vector3 pos) {
		rt.mMiniMap.setMiniMapHighWarningInner(lhPos, pos);
	}
	public void setMiniMapHighWarningInner(HighlightKind lhPos) {
		// An x of 10000 is the parking spot set by showMark, so the marker is refreshed first and
		// the effect appears at the role's real spot.
		if (this.markSelfPoint.transform.position.x == 10000) {
			UpdateSelf();
		}
		Vector3 pos = this.markSelfPoint.transform.position;
		pos.z = -0.7f;
		Vector3 scaleV = new Vector3(0.1f, 0.1f, 0.1f);
		switch (lhPos) {
		case HighlightKind.hlWarning:
			EffectPlayer effEo = EffectPlayer.SpawnFull("MINIMap_Gantanhao_A", null, null, pos, scaleV, Quaternion.identity, true, 1);
			// Effects from this overload are added to the battle UI manager's fxOnGuiList; the
			// positional overload does not register its effects.
			xdBattleUIMgr.inst.fxOnGuiList.Add(effEo);
			break;

		case HighlightKind.hlRed:
			EffectPlayer effEo2 = EffectPlayer.SpawnFull("MINIMap_Gantanhao_B", null, null, pos, scaleV, Quaternion.identity, true, 1);
			xdBattleUIMgr.inst.fxOnGuiList.Add(effEo2);
			break;

		case HighlightKind.hlGreen:
			EffectPlayer effEo3 = EffectPlayer.SpawnFull("MINIMap_Gantanhao_C", null, null, pos, scaleV, Quaternion.identity, true, 1);
			xdBattleUIMgr.inst.fxOnGuiList.Add(effEo3);
			break;
		}
	}
	public void setMiniMapHighWarningInner(HighlightKind lhPos, Vector3 pos) {
		Vector3 posV = pos;
		// Same mapping as UpdateSelf, worked through there.
		posV.x = which2d.x + ratioWidth * (pos.x / szmNow.noFrameX.y);
		posV.y = which.x + ratioHight * (pos.z / szmNow.noFrameY.y);
		posV.z = this.boxMini.transform.position.z - 0.01f * ((int)markStyleSelfNow + 1);
		posV.z = -0.7f;
		Vector3 scaleV = new Vector3(0.1f, 0.1f, 0.1f);
		switch (lhPos) {
		case HighlightKind.hlWarning:
			EffectPlayer p1 = EffectPlayer.SpawnFull("MINIMap_Gantanhao_A", null, null, posV, scaleV, Quaternion.identity, true, 1);
			break;

		case HighlightKind.hlRed:
			EffectPlayer p3 = EffectPlayer.SpawnFull("MINIMap_Gantanhao_B", null, null, posV, scaleV, Quaternion.identity, true, 1);
			break;

		case HighlightKind.hlGreen:
			EffectPlayer p2 = EffectPlayer.SpawnFull("MINIMap_Gantanhao_C", null, null, posV, scaleV, Quaternion.identity, true, 1);
			break;
		}
	}


	//show点大小
	public void showMark(bool show) {
		// Caches the GUI root, miniMapDir and the box on first call; newMark relies on boxMini and
		// miniMap being set here.
		if (!this.guiGroup) {
			//获取各个需要的引用指针
			this.guiGroup = GameObject.Find("GUI");
			this.miniMap = this.guiGroup.transform.FindChild("miniMapDir").gameObject;
			this.boxMini = this.guiGroup.transform.Find("miniMapDir/XD_MiniMap").gameObject;
			if (MiniMapObjectList.Count < 1) {
				MiniMapObjectList.Add(this.boxMini);
			}
		}
		// With showMini off, the shared minimap box itself is hidden and no marker is built.
		if (!this.showMini) {
			this.boxMini.SetActive(false);
			return;
		}
		if (!this.markSelfPoint) {
			newMark();
		}
		// Each later enum value sits 0.01 nearer the camera, for example mnEnemy at -0.13 and
		// mnTower (index 6) at -0.19.
		float zPos = -0.13f - 0.01f * (int)this.markStyleSelfNow;
		// Parks the marker off the map until UpdateSelf moves it.
		this.markSelfPoint.transform.position = new Vector3(10000, 10000, zPos);
		this.markSelfPoint.SetActive(show);

	}
	//设置世界地图风格
	public void setMarkStyle(MarkStyle mnStyle) {
		if (!markPlayer) {
			return;
		}
		// Needs boxMini from an earlier showMark call; the new marker stays hidden until showMark
		// shows it.
		if (!this.markSelfPoint) {
			newMark();
			this.markSelfPoint.SetActive(false);
		}
		this.markStyleSelfNow = mnStyle;
		switch (mnStyle) {
		case MarkStyle.mnSelf:
			this.markSelfPointRender.material.SetTexture("_MainTex", markStyleSelf);
			break;

		case MarkStyle.mnAlliance:	//可能换皮
			this.markSelfPointRender.material.SetTexture("_MainTex", markStyleAlliance);
			break;

		case MarkStyle.mnEnemy:
			this.markSelfPointRender.material.SetTexture("_MainTex", markStyleEnemyBing);
			break;

		case MarkStyle.mnTower:
			this.markSelfPointRender.material.SetTexture("_MainTex", markStyleTower);
			break;

		case MarkStyle.mnBase:
			this.markSelfPointRender.material.SetTexture("_MainTex", markStyleBase);
			break;
		
		case MarkStyle.mnEnemyJingying:
			this.markSelfPointRender.material.SetTexture("_MainTex", markStyleEnemyJingying);
			break;

		case MarkStyle.mnEnemyBoss:
			this.markSelfPointRender.material.SetTexture("_MainTex", markStyleEnemyBoss);
			break;
		}
	}

	//=================================
	void Awake() {
		// markStyleBase acts as the loaded flag for all seven textures; DestroySelf nulls them so
		// the next Awake reloads them.
		if (markStyleBase == null) {
			markStyleBase = (Texture2D)Resources.Load("tex/UI_MiniMap_Base01");
			markStyleTower = (Texture2D)Resources.Load("tex/UI_MiniMap_Tower01");
			markStyleSelf = (Texture2D)Resources.Load("tex/UI_MiniMap_Point_Me");
			markStyleAlliance = (Texture2D)Resources.Load("tex/UI_MiniMap_Point_GreenBig");
			markStyleEnemyBing = (Texture2D)Resources.Load("tex/UI_MiniMap_Point_RedSmall");
			markStyleEnemyJingying = (Texture2D)Resources.Load("tex/UI_MiniMap_Point_RedBig");
			markStyleEnemyBoss = (Texture2D)Resources.Load("tex/UI_MiniMap_Point_Boss");
		}
		if (!initAlpha) {
			initAlpha = true;
			xdMiniMapObject.setMiniMapAlpha(0);
		}
	}

	/// <summary>
	/// Resets state shared by every instance, including the list, the textures, markPlayer and the
	/// alpha flag, besides destroying this marker.
	/// </summary>
	public void DestroySelf() {
		if (MiniMapObjectList.Count > 0) {
			MiniMapObjectList.Clear();
		}
		UnityEngine.Object.Destroy(this.markSelfPoint);
		if (markStyleBase != null) {
			markStyleBase = null;
			markStyleTower = null;
			markStyleSelf = null;
			markStyleAlliance = null;
			markStyleEnemyBing = null;
			markStyleEnemyJingying = null;
			markStyleEnemyBoss = null;
		}
		markPlayer = null;
		initAlpha = false;
	}
	void newMark() {
		Vector3 miniPos = this.boxMini.transform.position;
		// Pushes the box to z -0.5; marker depths are measured from this value.
		miniPos.z = -0.5f;
		this.boxMini.transform.position = miniPos;
		this.szmNow = sceneZoneManager.inst;
		// Edges sit 49% of the scale from the centre; a box at x 0 with scale.x 2 gives edges at
		// -0.98 and 0.98, a width of 1.96.
		float WaiKuangRatio = 0.49f;
		this.which2d.x = this.boxMini.transform.position.x - 
			this.boxMini.transform.localScale.x * WaiKuangRatio;	//左面
		this.which2d.y = this.boxMini.transform.position.x + 
			this.boxMini.transform.localScale.x * WaiKuangRatio;
		this.which.x = this.boxMini.transform.position.y - 
			this.boxMini.transform.localScale.y * WaiKuangRatio; 	//上面
		this.which.y = this.boxMini.transform.position.y + 
			this.boxMini.transform.localScale.y * WaiKuangRatio; 

		this.ratioWidth = Mathf.Abs(this.which2d.y - this.which2d.x);
		this.ratioHight = Mathf.Abs(this.which.y - this.which.x);
		selfLogic = gameObject.GetComponent<xdBaseRoleLogic>();

		//生成美术小人标记
		GameObject markSelfObj = (GameObject)Resources.Load("Other/UI_MiniMap_Point_RedSmall", typeof(GameObject));
		this.markSelfPoint = (GameObject)UnityEngine.Object.Instantiate(markSelfObj);
		this.markSelfPointRender = this.markSelfPoint.GetComponent<MeshRenderer>();
		this.markSelfPoint.transform.rotation = Quaternion.identity;
		// Starts at the lower-left corner, 0.01 in front of the box.
		this.markSelfPoint.transform.position = new Vector3(this.which2d.x, this.which.x, 
			this.boxMini.transform.position.z - 0.01f);
		this.markSelfPoint.transform.localScale *= 0.35f;
		this.markSelfPoint.transform.parent = this.miniMap.transform;
		this.markSelfPoint.layer = LayerMask.NameToLayer("healthUI");
		Color xccColor = this.markSelfPoint.renderer.material.GetColor("_Color");
		xccColor.a = xdMiniMapObject.currentAlpha;
		this.markSelfPoint.renderer.material.SetColor("_Color", xccColor);
		this.markSelfPoint.SetActive(false);
		// Registered so that later setMiniMapAlpha calls reach this marker.
		MiniMapObjectList.Add(this.markSelfPoint);
	}
	//刷新自己
	public void UpdateSelf() {
		// Skips the update when the minimap is off, there is no marker, the marker is hidden, or
		// the role is flagged for recycling.
		if (!showMini || !this.markSelfPoint || !this.markSelfPoint.activeInHierarchy || this.selfLogic.mRecycleFlag){
			return;
		}
		Vector3 offPostion = this.markSelfPoint.transform.position;	//保留z坐标
		// World position divided by the zone's noFrame y gives a fraction; for example, a left
		// edge of -1, a width of 2, noFrameX.y of 100 and a foot x of 25 give -1 + 2 × 0.25 =
		// -0.5. World z maps to minimap y the same way.
		offPostion.x = this.which2d.x + this.ratioWidth * 
			(this.selfLogic.footMan.transform.position.x / this.szmNow.noFrameX.y);
		offPostion.y = this.which.x + this.ratioHight * 
			(this.selfLogic.footMan.transform.position.z / this.szmNow.noFrameY.y);
		// With the box at z -0.5, mnSelf (index 4) gives -0.5 - 0.05 = -0.55.
		offPostion.z = this.boxMini.transform.position.z - 0.01f * (int)(this.markStyleSelfNow + 1);
		this.markSelfPoint.transform.position = offPostion;
	}
}
