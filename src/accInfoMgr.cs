/*
 * Keeps the live instance in Ins and, when infoToUI is called, copies the local player's coin,
 * stamina and diamond values into the top bar labels. Settings button 3 restarts the game back to
 * login.
 */
using UnityEngine;
using App.GameFlags;

// 顶部账号信息栏: 银币 体力 钻石
public class accInfoMgr : MonoBehaviour
{
    public static accInfoMgr Ins;

    public UILabel Coin;
    public UILabel Sta;
    public UILabel Diamond;
    public UILabel UnionName;
    public UILabel UnionID;
    public GameObject QuitUnionButton;

    void Awake()
    {
        Ins = this;
    }

    void OnDestroy()
    {
        // Ins is cleared only if it still points at this object, so a newer instance that already
        // ran Awake keeps its reference.
        if (Ins == this)
        {
            Ins = null;
        }
    }

    public void infoToUI()
    {
        App.Babies.MainRole me = PlayerManager.Ins.theMe;
        if (me == null)
        {
            return;
        }
        if (Coin != null) Coin.text = me.coin.ToString();
        // Stamina is shown as current over max, e.g. sta 40 and sta_max 120 give "40/120".
        if (Sta != null) Sta.text = me.sta.ToString() + "/" + me.sta_max.ToString();
        if (Diamond != null) Diamond.text = me.diamond.ToString();
    }

    //设置界面的按钮: 3 账号信息 (注销, 回到登录)
    public void CallFunc(int i)
    {
        if (i == 3)
        {
            PlayerManager.Ins.reInitGame(true);
        }
    }
}
