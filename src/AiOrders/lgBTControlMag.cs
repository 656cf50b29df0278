/*
 * Grays or restores the first UISprite found among the children by swapping its atlas for a gray
 * version and back.
 */
using UnityEngine;

namespace AiOrders
{
    // 副本类型按钮: 未开放时置灰 (点击时 UIDungeonMag 提示开放等级)
    public class lgBTControlMag : MonoBehaviour
    {
        UIAtlas originalAtlas;

        public void SetOnGrayState()
        {
            UISprite sprite = GetComponentInChildren<UISprite>();
            if (sprite != null)
            {
                // Kept from the first call, so graying twice still converts the original atlas and
                // not the gray one.
                if (originalAtlas == null)
                {
                    originalAtlas = sprite.atlas;
                }
                UIAtlas gray = lgAtlasMag.transGrayAtlas(originalAtlas);
                if (gray != null)
                {
                    sprite.atlas = gray;
                }
            }
        }

        public void SetOffGrayState()
        {
            UISprite sprite = GetComponentInChildren<UISprite>();
            // Does nothing if the button was never grayed.
            if (sprite != null && originalAtlas != null)
            {
                sprite.atlas = originalAtlas;
            }
        }
    }
}
