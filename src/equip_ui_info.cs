/*
 * Displays one equipment slot and reports clicks on it. setEquip stores the id, level and quality
 * and sets up to three sprites, icon plus quality background and foreground, from atlases looked
 * up by name through lgAtlasMag; a click sends equipType and equipID to thisMag.ClickOneEq, and
 * SetChoose toggles the selection marker.
 */
using UnityEngine;
using Equipment;

public class equip_ui_info : MonoBehaviour
{
    public int equipID;
    public int equip_quality;
    public int equip_lvl;
    public QualityConfig.EquipPos equipType;
    public lgEquipMag thisMag;

    public UISprite EqIMGSprite;
    public UISprite EqQualitySpriteBG;
    public UISprite EqQualitySpriteFG;

    public GameObject ChooseShowObj;


    public void setEquip(int equip_id,int equip_level,int equip_qua,string E_atlas,string E_Sprite, string EqBG_atlas, string EqBG_Sprite,string EqFG_atlas,string EqFG_Sprite)
    {
        equipID = equip_id;
        equip_lvl = equip_level;
        equip_quality = equip_qua;
        // Each sprite is optional; an unassigned one is skipped while the id, level and quality
        // are still stored.
        if (EqIMGSprite)
        {
            EqIMGSprite.atlas = lgAtlasMag.inst.GetThisAtlas(E_atlas);
            EqIMGSprite.spriteName = E_Sprite;
        }

        if (EqQualitySpriteBG)
        {
            EqQualitySpriteBG.atlas = lgAtlasMag.inst.GetThisAtlas(EqBG_atlas);
            EqQualitySpriteBG.spriteName = EqBG_Sprite;
        }

        if (EqQualitySpriteFG)
        {
            EqQualitySpriteFG.atlas=lgAtlasMag.inst.GetThisAtlas(EqFG_atlas);
            EqQualitySpriteFG.spriteName = EqFG_Sprite;
        }

    }



    void OnClick()
    {
        if (thisMag != null)
        {
            thisMag.ClickOneEq(equipType, equipID);
        }
    }


    public void SetChoose(bool i)
    {
        if (ChooseShowObj)
        {
            ChooseShowObj.SetActive(i);
        }
    }
}
