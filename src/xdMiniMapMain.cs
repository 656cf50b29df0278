/*
 * Shifts the minimap panel sideways to suit the screen aspect ratio when it wakes. On start it
 * makes sure the XD_MiniMap child's material has a background texture, loading one by the path
 * held by the battle scene leader when the material has none.
 */
using UnityEngine;
using App.GameFlags;

public class xdMiniMapMain : MonoBehaviour {
	public static float zishiyinOffset = 0.26f;
	public static float zishiyinOffset2 = -0.16f;
	private void Awake(){
		float offsetX = 0;
		// Aspects above 1.77 shift right by 0.26, aspects strictly between 1.30 and 1.49 (4:3 is
		// 1.33) shift left by 0.16, and any other aspect leaves the panel where it is.
		if(Camera.main.aspect > 1.77f){
			offsetX = xdMiniMapMain.zishiyinOffset;
		}else if(Camera.main.aspect > 1.30f && Camera.main.aspect < 1.49f){
			offsetX = xdMiniMapMain.zishiyinOffset2;
		}
		Vector3 trans = this.transform.localPosition;
		trans.x += offsetX;
		this.transform.localPosition = trans;
	}
	private void Start () {
		Material mater = this.transform.FindChild("XD_MiniMap").gameObject.renderer.material;
		Texture texMinmap = mater.GetTexture("_MainTex");
		if(texMinmap == null) {
			Texture tex = (Texture)Resources.Load(xdBattleSceneLeader.inst.finalBkTexMini);
			mater.SetTexture("_MainTex", tex);
			if(tex == null) {
				PlayerManager.Ins.a(true);
			}
			Debug.Log("null texMinmap at " + xdBattleSceneLeader.inst.finalBkTexMini);
		}
	}
	private void Update () {
		
	}
}
