/*
 * One row of the union list. The setters fill the icon, name, level limit, member count and motto
 * labels. A click sends the stored union id to the method registered by SetFun through
 * SendMessage, and does nothing until both the target and the method are set.
 */
using UnityEngine;
using Game.Core;

namespace App.Babies
{
    // 公会列表的一项; 点击时把公会id回调出去(申请加入)
    public class lgunionItem : MonoBehaviour
    {
        public UISprite UnionImg;
        public UILabel UnionName;
        public UILabel LimitLevel;
        public UILabel MemberNum;
        public UILabel UnionWord;

        int unionId;
        GameObject Fun_OBJ;
        string Fun_Str = string.Empty;

        public void SetUnionId(int id)
        {
            unionId = id;
        }

        public void SetUnionImg(int iconId)
        {
            UnionIcon icon = UnionIconManager.Instance.GetIcon(iconId);
            // An icon id the manager cannot resolve leaves the sprite as it was; otherwise the
            // atlas and the sprite name are both switched.
            if (icon != null)
            {
                UnionImg.atlas = lgAtlasMag.inst.GetThisAtlas(icon.icon_atlas);
                UnionImg.spriteName = icon.icon_sprite;
            }
        }

        public void SetUnionName(string name)
        {
            UnionName.text = name;
        }

        // condition: 加入条件类型, param: 最低等级
        public void SetLimitLevel(int condition, int param)
        {
            // Only param is shown; for example, 20 becomes "Lv.20".
            LimitLevel.text = "Lv." + param.ToString();
        }

        public void SetUnionMemberNum(int cur, int max)
        {
            // Shows current over maximum; for example, 12 and 30 give "12/30".
            MemberNum.text = cur.ToString() + "/" + max.ToString();
        }

        public void SetUnionWord(string word)
        {
            UnionWord.text = word;
        }

        public void SetFun(GameObject obj, string fun)
        {
            Fun_OBJ = obj;
            Fun_Str = fun;
        }

        void OnClick()
        {
            if (Fun_OBJ != null && Fun_Str != string.Empty)
            {
                Fun_OBJ.SendMessage(Fun_Str, unionId);
            }
        }
    }
}
