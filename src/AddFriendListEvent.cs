/*
 * Drives one row of the friend-request list. The Set methods fill the labels and sprites and store
 * the request's world id, the owning UIFriendMag and the player data. SetButton attaches handlers
 * so the agree and refuse buttons report back through CallFunc. CallFunc sends the choice for the
 * stored world id and then has the manager recheck requests, so SetWroldUUID and SetUIFriendMag
 * must run before any button is pressed.
 */
using UnityEngine;
using BattleModel;

// 好友请求列表的一项: 同意(1) / 拒绝(2)
public class AddFriendListEvent : MonoBehaviour
{
    public UILabel Name;
    public UILabel Level;
    public UILabel FightPower;
    public UISprite Quality;
    public UISprite Photo;
    public GameObject AgreeButton;
    public GameObject RefuseButton;

    UIFriendMag friendMag;
    AiOrders.EmployData friendInfo;
    int worldUUID;
    /// <summary>
    /// Last choice sent by CallFunc; stays -1 until a button is pressed.
    /// </summary>
    int clickId = -1;

    public void SetName(int quality, int qualityLvl, string name)
    {
        // Quality is 1-based here: quality 3 picks colour entry 2. A qualityLvl of 2 appends "+2",
        // and zero or less appends nothing.
        Name.text = App.Inventory.LocalizedStrings.Instance.UI_QualityFrontColor[quality - 1] + name + (qualityLvl > 0 ? "+" + qualityLvl.ToString() : string.Empty);
    }

    public void SetLevel(int lvl)
    {
        Level.text = "Lv." + lvl.ToString();
    }

    public void SetFightPower(object power)
    {
        FightPower.text = power.ToString();
    }

    public void SetQuality(int quality)
    {
        // Entry 0 of the edge table names the atlas, so quality indexes the sprite directly rather
        // than as quality - 1.
        Quality.atlas = lgAtlasMag.inst.GetThisAtlas(Equipment.QualityConfig.HeroQuality_Head_Edge[0]);
        Quality.spriteName = Equipment.QualityConfig.HeroQuality_Head_Edge[quality];
    }

    public void SetPhoto(string atlas, string sprite)
    {
        Photo.atlas = lgAtlasMag.inst.GetThisAtlas(atlas);
        Photo.spriteName = sprite;
    }

    public void SetWroldUUID(object uuid)
    {
        worldUUID = System.Convert.ToInt32(uuid);
    }

    public void SetUIFriendMag(UIFriendMag mag)
    {
        friendMag = mag;
    }

    public void SetFriendInfo(AiOrders.EmployData info)
    {
        friendInfo = info;
    }

    public void SetButton()
    {
        btAddFriendListEvent agree = AgreeButton.AddComponent<btAddFriendListEvent>();
        agree.nClickId = 1;
        agree.AddFriendListLogic = this;
        btAddFriendListEvent refuse = RefuseButton.AddComponent<btAddFriendListEvent>();
        refuse.nClickId = 2;
        refuse.AddFriendListLogic = this;
    }

    public int GetCurrentClickId()
    {
        return clickId;
    }

    public void CallFunc(int i)
    {
        // Recorded before the request is sent, so GetCurrentClickId reflects this press.
        clickId = i;
        RequestApi.ProcessFriendInvitation(worldUUID, i);
        friendMag.Check_Friend_Request(true);
    }
}
