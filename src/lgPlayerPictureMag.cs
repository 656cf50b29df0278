/*
 * Shows the player's head portrait and level and keeps them current. Start fills both widgets,
 * then attaches an lgCheckUpdate registered for OwnerKind.Player with CB_Update, which redraws
 * them; OnDestroy unregisters and releases that callback.
 */
using UnityEngine;
using App.GameFlags;
using App.Inventory;
using Equipment;
using Events;

public class lgPlayerPictureMag : MonoBehaviour 
{
    public UISprite PlayerPic;
    public UILabel PlayerLv;

    private lgCheckUpdate fp;

	void Start () 
	{
        IniPlayerPic();
	}

    public void IniPlayerPic()
    {
        UpdataPlayerInfo();
        // Checked so repeated calls reuse one lgCheckUpdate instead of adding another.
        if (fp == null)
        {
            fp=this.gameObject.AddComponent<lgCheckUpdate>();
        }
        fp.Ini(new CompleteCallback(CB_Update), OwnerKind.Player);          
        
    }

    public void UpdataPlayerInfo()
    {
        if (PlayerPic)
        {
            PlayerPic.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.Hero_Big_Head[0]);
            int tmp_Hero_Career = PlayerManager.Ins.theMe.prop.hero_career;
            // Careers 1, 2 and 3 pick Hero_Big_Head entries 1, 3 and 6, while entry 0 names the
            // atlas; any other career keeps the previous sprite name.
            switch (tmp_Hero_Career)
            {
                case 1:
                    PlayerPic.spriteName = QualityConfig.Hero_Big_Head[1];
                    break;

                case 2:
                    PlayerPic.spriteName = QualityConfig.Hero_Big_Head[3];
                    break;

                case 3:
                    PlayerPic.spriteName = QualityConfig.Hero_Big_Head[6];
                    break;
            }
            PlayerPic.gameObject.SetActive(true);
        }

        if (PlayerLv)
        {
            PlayerLv.text = LocalizedStrings.Instance.UI_DU_NeedLv + PlayerManager.Ins.theMe.lvl;
        }
    }

    public void CB_Update()
    {
        UpdataPlayerInfo();
    }

    void OnDestroy()
    {
        if (fp != null)
        {
            fp.Del();
            fp.DestroyCB();
        }
    }
}
