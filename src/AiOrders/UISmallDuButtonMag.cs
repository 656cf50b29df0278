/*
 * Configures a stage button. BindCS stores the dungeon type, ids, owning dungeon screen and extra
 * data on a UIDuButton. The other methods set the three map sprites, the star count, the name and
 * the robot marker.
 */
using UnityEngine;
using App.Inventory;

namespace AiOrders
{
    // 小副本(关卡)按钮
    public class UISmallDuButtonMag : MonoBehaviour
    {
        public GameObject TexiaoRoot;
        public GameObject Robot;
        public UISprite[] MapSprites = new UISprite[3];
        public GameObject[] Stars = new GameObject[3];
        public UILabel NameLabel;

        public void BindCS(DungeonCategory type, int bigId, int smallId, UIDungeonMag mag, string data)
        {
            // Reuses an existing UIDuButton so that rebinding does not add a second one.
            UIDuButton bt = GetComponent<UIDuButton>();
            if (bt == null)
            {
                bt = gameObject.AddComponent<UIDuButton>();
            }
            bt.thisDuType = type;
            bt.BigDuId = bigId;
            bt.SmallDuId = smallId;
            bt.thisUIDungeonMag = mag;
            bt.SomeData = data;
        }

        public void NoShowRobot()
        {
            if (Robot != null)
            {
                Robot.SetActive(false);
            }
        }

        // 依次: 前景, 图标, 背景 的 atlas,sprite
        public void SetMapSpriteS(string[] s)
        {
            // Reads the array in pairs: sprite i uses s[2i] as atlas and s[2i+1] as sprite name. A
            // five-entry array fills two sprites and then stops, and null sprite slots are
            // skipped.
            for (int i = 0; i < MapSprites.Length && i * 2 + 1 < s.Length; i++)
            {
                if (MapSprites[i] != null)
                {
                    MapSprites[i].atlas = lgAtlasMag.inst.GetThisAtlas(s[i * 2]);
                    MapSprites[i].spriteName = s[i * 2 + 1];
                }
            }
        }

        public void SetStarRatings(int stars)
        {
            for (int i = 0; i < Stars.Length; i++)
            {
                if (Stars[i] != null)
                {
                    // Shows only the first stars entries: 2 lights two, 0 or less lights none, and
                    // more than three lights all.
                    Stars[i].SetActive(i < stars);
                }
            }
        }

        public void SetName(string name)
        {
            NameLabel.text = name;
        }
    }
}
