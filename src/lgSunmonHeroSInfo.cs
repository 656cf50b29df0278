/*
 * Fills a hero info panel from a HeroData: each label or sprite is set only when it is assigned,
 * stats are written with no decimals ("f0"), and the name is wrapped in the color for its quality.
 */
using UnityEngine;
using App.Babies;
using App.Inventory;

public class lgSunmonHeroSInfo : MonoBehaviour {
	
	public UISprite roleType;
	public UILabel Name;
	public UILabel Level;
	/// <summary>
	/// hp.
	/// </summary>
	public UILabel HP;
	public UILabel Gongji;
	public UILabel Fashu;
	public UILabel Wufang;
	public UILabel Mofang;
	
	public void SetShowRole(HeroData theHero)
	{
        if (roleType)
        {
            // hero_career indexes theMeInfo.hero_type_spirite to pick a sprite in the
            // UI_Icon_Character atlas.
            int thecareer = theHero.prop.hero_career;
            string theSpr = theMeInfo.hero_type_spirite[thecareer];
            UIAtlas theatlas = lgAtlasMag.inst.GetThisAtlas("UI_Icon_Character");
            roleType.atlas = theatlas;
            roleType.spriteName = theSpr;
        }
        if (Level)
            Level.text = LocalizedStrings.Instance.UI_DU_NeedLv + theHero.lvl.ToString();
        if (HP)
            HP.text = theHero.prop.life.ToString("f0");
        if (Gongji)
            Gongji.text = theHero.prop.normalAttack.ToString("f0");
        if (Fashu)
            Fashu.text = theHero.prop.skillAttack.ToString("f0");
        if (Wufang)
            Wufang.text = theHero.prop.phyDefense.ToString("f0");
        if (Mofang)
            Mofang.text = theHero.prop.magicDefense.ToString("f0");
        if (Name)
            Name.text = LocalizedStrings.Instance.UI_QualityFrontColor[theHero.prop.quality - 1] + theHero.prop.Name + LocalizedStrings.Instance.UI_ColorEnd;
	}
}
