/*
 * Hero portrait button: keeps the role and its property template, sets its icon, and on press
 * points the battle camera at the role's foot man.
 */
using UnityEngine;
using App.Babies;

namespace AiOrders
{
    // 战斗界面: 英雄头像按钮
    public class xd_ui_HeroBtn : MonoBehaviour
    {
        public static xd_ui_HeroBtn getLogic(GameObject heroObj)
        {
            // Expects a child named Box_hero that carries this component.
            return heroObj.transform.FindChild("Box_hero").GetComponent<xd_ui_HeroBtn>();
        }

        public UISprite icon;
        public Material grayMtl;
        public xdBaseRoleLogic role;
        public HeroData2 propTpl;

        public void settingMy(xdBaseRoleLogic sideRole, HeroData2 prop)
        {
            role = sideRole;
            propTpl = prop;
        }

        public void setTubiaoStyleName(string atlas, string sprite)
        {
            icon.atlas = lgAtlasMag.inst.GetThisAtlas(atlas);
            icon.spriteName = sprite;
        }

        public void OnPress(bool isPressed)
        {
            // 按下头像: 战斗相机跟随这个英雄
            if (isPressed && cameraControl.inst && role)
            {
                // Acts only on press down, and only when a camera controller and the role both
                // exist.
                cameraControl.inst.setAnimFootman(role.footMan, 0.3f);
            }
        }
    }
}
