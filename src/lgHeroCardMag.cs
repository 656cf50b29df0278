/*
 * Hero portrait card: Init fills the name, level, icon, quality frames and stars from lgAtlasMag
 * atlases. InitTouxiang derives those values from a HeroData and keeps the hero in BabyInfo. When
 * the caption button calls SetCaption, BabyInfo is sent to the target set by SetCaptionFunc.
 */
using UnityEngine;
using System.Collections.Generic;
using App.Babies;
using App.Inventory;
using Equipment;

//英雄头像卡片
public class lgHeroCardMag : MonoBehaviour
{
	public UISprite HeroBg;
	public UISprite HeroQualityBG;
	public UISprite HeroQualityFG;
	public UILabel Hero_Lv;
	public UILabel HeroName;
	public UISlider HpLine;
	public GameObject DeadMark;
	public UISprite[] Stars = new UISprite[0];
	//特效挂点: 0 品质特效, 1 闪光特效
	public List<GameObject> AeObjs = new List<GameObject>();

	public HeroData BabyInfo;

	GameObject captionObj;
	string captionFun = string.Empty;

	public void InitTouxiang(HeroData hero)
	{
		// By default the name is hidden and the level is shown.
		InitTouxiang(hero, false, true);
	}

	public void InitTouxiang(HeroData hero, bool showName, bool showLv)
	{
		BabyInfo = hero;
		int quality = hero.prop.quality;
		// For the quality tables, element 0 names the atlas and element [quality] names the
		// sprite.
		Init(hero.nickName, quality, hero.lvl, hero.prop.real_id, hero.star, hero.prop.icon_atlas, hero.prop.icon_spriteName,
			QualityConfig.HeroQuality_Head_Bottom[0], QualityConfig.HeroQuality_Head_Bottom[quality],
			QualityConfig.HeroQuality_Head_Edge[0], QualityConfig.HeroQuality_Head_Edge[quality]);
		SetShowHeroName(showName);
		Hero_Lv.gameObject.SetActive(showLv);
	}

	public void Init(string name, int quality, int lvl, int realId, int star, string iconAtlas, string iconSprite,
		string bgAtlas, string bgSprite, string fgAtlas, string fgSprite)
	{
		// The color table is indexed by quality - 1, so quality must be at least 1.
		HeroName.text = LocalizedStrings.Instance.UI_QualityFrontColor[quality - 1] + name + LocalizedStrings.Instance.UI_ColorEnd;
		Hero_Lv.text = "Lv." + lvl;
		HeroBg.atlas = lgAtlasMag.inst.GetThisAtlas(iconAtlas);
		HeroBg.spriteName = iconSprite;
		HeroQualityBG.atlas = lgAtlasMag.inst.GetThisAtlas(bgAtlas);
		HeroQualityBG.spriteName = bgSprite;
		HeroQualityFG.atlas = lgAtlasMag.inst.GetThisAtlas(fgAtlas);
		HeroQualityFG.spriteName = fgSprite;
		SetStars(star);
		// Each Init marks the hero alive, which shows the HP bar again.
		SetDead(false);
	}

	public void SetStars(int star)
	{
		for (int i = 0; i < Stars.Length; i++)
		{
			// This lights the first star sprites: star 3 with five sprites shows indices 0 to 2.
			Stars[i].gameObject.SetActive(i < star);
		}
	}

	public void SetShowHeroName(bool show)
	{
		HeroName.gameObject.SetActive(show);
	}

	public void SetDead(bool dead)
	{
		DeadMark.SetActive(dead);
		HpLine.gameObject.SetActive(!dead);
	}

	public void SetCaptionFunc(GameObject obj, string fun)
	{
		captionObj = obj;
		captionFun = fun;
	}

	//设置队长按钮 (UIButtonMessage)
	void SetCaption()
	{
		// Nothing happens until SetCaptionFunc has given a target and a non-empty method name.
		if (captionObj != null && captionFun != string.Empty)
		{
			captionObj.SendMessage(captionFun, BabyInfo);
		}
	}
}
