/*
 * Clickable union icon choice. SetFun names a target object and a method, and a click sends
 * UnionImgId to that method through SendMessage. Until both are set, clicks do nothing.
 */
using UnityEngine;

namespace App.Babies
{
    // 公会图标选择项: 点击时把图标id回调出去
    public class lgUnionImgEvent : MonoBehaviour
    {
        public int UnionImgId;
        GameObject Fun_OBJ;
        string Fun_Str = string.Empty;

        public void SetUnionImgid(int id)
        {
            UnionImgId = id;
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
                Fun_OBJ.SendMessage(Fun_Str, UnionImgId);
            }
        }
    }
}
