using UnityEngine;

namespace AiOrders
{
    // 副本类型按钮: 未开放时置灰且不能点
    public class lgBTControlMag : MonoBehaviour
    {
        UIAtlas originalAtlas;

        public void SetOnGrayState()
        {
            UISprite sprite = GetComponentInChildren<UISprite>();
            if (sprite != null)
            {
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
            if (collider != null)
            {
                collider.enabled = false;
            }
        }

        public void SetOffGrayState()
        {
            UISprite sprite = GetComponentInChildren<UISprite>();
            if (sprite != null && originalAtlas != null)
            {
                sprite.atlas = originalAtlas;
            }
            if (collider != null)
            {
                collider.enabled = true;
            }
        }
    }
}
