/*
 * A lazily created single instance that loads NGUI atlases from Resources by name, builds and
 * caches grey copies of atlases, and formats large numbers with a W suffix. It also spawns a
 * hero's display model under a UI parent. Icon settings use the "atlas,sprite" form, so the
 * default icon is split on the comma into atlas and sprite names.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using App.Babies;
using App.Inventory;
using Game.Core;

//图集管理: 按名字取 NGUI 图集 (图标配置为 "图集,精灵"), 灰色图集, 大数字格式, 界面上展示的角色模型
public class lgAtlasMag
{
	static lgAtlasMag ins;
	public static lgAtlasMag inst
	{
		get
		{
			if (ins == null)
			{
				ins = new lgAtlasMag();
			}
			return ins;
		}
	}

	//图集找不到时用的缺省图标 "图集,精灵"
	public static string DefaultIcon = "UI_Icon_Headpic,UI_Icon_Headpic_Default";

	/// <summary>
	/// The cache is static and keyed by source atlas, so every caller shares one grey copy per
	/// atlas.
	/// </summary>
	static Dictionary<UIAtlas, UIAtlas> dic_gray = new Dictionary<UIAtlas, UIAtlas>();

	public UIFont useFont;
	public string UI_DU_Choose_Atlas;
	public string UI_DU_Choose_spriteName;
	public string UI_DU_NoChoose_Atlas;
	public string UI_DU_NoChoose_spriteName;
	public string UI_Plus_Atlas;
	public string UI_Plus_spriteName;

	lgAtlasMag()
	{
		// The font is loaded once, the first time inst is read.
		useFont = Resources.Load("UI/Font/useFont", typeof(UIFont)) as UIFont;
	}

	public static string anlyDefaultIconAtlasName()
	{
		return DefaultIcon.Split(',')[0];
	}

	public static string anlyDefaultIconName()
	{
		return DefaultIcon.Split(',')[1];
	}

	public UIAtlas GetThisAtlas(string atlasName)
	{
		if (string.IsNullOrEmpty(atlasName))
		{
			return null;
		}
		return Resources.Load("UI/Atlas/" + atlasName, typeof(UIAtlas)) as UIAtlas;
	}

	//同一图集的灰色版本 (复制图集, 材质换灰色shader)
	public static UIAtlas transGrayAtlas(UIAtlas atlas)
	{
		if (atlas == null)
		{
			return null;
		}
		UIAtlas gray;
		// An entry whose grey copy has since been destroyed compares equal to null in Unity, so it
		// is rebuilt and overwritten below.
		if (dic_gray.TryGetValue(atlas, out gray) && gray != null)
		{
			return gray;
		}
		gray = Object.Instantiate(atlas) as UIAtlas;
		if (atlas.spriteMaterial != null)
		{
			// The material is duplicated so that the source atlas keeps its original shader.
			Material mtl = Object.Instantiate(atlas.spriteMaterial) as Material;
			mtl.shader = Shader.Find("Custom/TransparentGray");
			gray.spriteMaterial = mtl;
		}
		dic_gray[atlas] = gray;
		return gray;
	}

	//超过9999以"万"为单位, 保留一位小数
	public string transBigNubmerToWFormat(float num)
	{
		if (num > 9999f)
		{
			// For example, 123456 / 1000 = 123.456 truncates to 123, and / 10 gives 12.3, so the
			// result is "12.3W". 120000 gives "12W" because "0.#" drops a zero decimal. Values up
			// to 9999 are truncated to a plain integer.
			return ((int)(num / 1000f) / 10f).ToString("0.#", CultureInfo.InvariantCulture) + "W";
		}
		return ((int)num).ToString();
	}

	//在 parent 下创建角色的展示模型, 失败返回 null
	public GameObject creatrole(HeroData player, GameObject parent, bool zeroPos, int yangShi)
	{
		if (player == null || player.prop == null)
		{
			return null;
		}
		string fbx = player.prop.fbxName;
		GameObject src = AssetPool.myInst.LoadAsset("/ResourcesBundles/Role/", fbx, false);
		if (src == null)
		{
			return null;
		}
		// g_Explorer is true only while the model is instantiated and initialised, and it is reset
		// before returning on either outcome.
		ExplorerFlags.g_Explorer = true;
		GameObject role = Object.Instantiate(src) as GameObject;
		AssetPool.myInst.AddReference(fbx);

		fennoTo.exmodeInputTyp inmod;
		inmod.weaponName = string.Empty;
		inmod.objParent = parent;
		inmod.yangShi = yangShi;
		inmod.zeroPos = zeroPos;
		// Equipment slot 1 supplies the weapon model name. Otherwise weaponName stays empty.
		if (player.list_equip.Count > 1 && player.list_equip[1] != null && player.list_equip[1].data != null)
		{
			inmod.weaponName = player.list_equip[1].data.fbxName;
		}

		GameObject logicObj = role.transform.Find("lbi").gameObject;
		if (logicObj.GetComponent("xdBaseRoleLogic"))
		{
			logicObj.SendMessage("initForExplorer", inmod);
		}
		else
		{
			// If the "lbi" child has no xdBaseRoleLogic, the instance is handed back to the pool
			// and null is returned.
			AssetPool.myInst.Recycle(fbx, role);
			role = null;
		}
		ExplorerFlags.g_Explorer = false;
		return role;
	}
}
