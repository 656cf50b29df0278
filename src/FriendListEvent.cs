/*
 * Drives one row of the friend list. The setters fill its labels and sprites. SetButton picks
 * which stamina button is visible. CallFunc sends the matching stamina request when the row's
 * button is clicked. Start attaches a btFriendListEvent to both buttons, each pointing back at
 * this row. After a click, buttonState decides the request and then drops to -1 until SetButton is
 * called again.
 */
using System;
using UnityEngine;
using AiOrders;
using BattleModel;
using App.Inventory;

// 好友列表的一行: 名字/等级/战力/头像, 体力按钮 (0 领取体力, 1 赠送体力, -1 无)
public class FriendListEvent : MonoBehaviour
{
	public UILabel NameLabel;
	public UILabel LevelLabel;
	public UILabel FightPowerLabel;
	public UILabel SendCountLabel;
	public UISprite QualitySprite;
	public UISprite PhotoSprite;
	public GameObject PullStaButton;
	public GameObject SendStaButton;

	UIFriendMag friendMag;
	FriendInfo friendInfo;
	int worldUUID;
	/// <summary>
	/// Stays -1 until SetButton runs, so CallFunc does nothing before a state is set.
	/// </summary>
	int buttonState = -1;

	void Start()
	{
		PullStaButton.AddComponent<btFriendListEvent>().FriendListLogic = this;
		SendStaButton.AddComponent<btFriendListEvent>().FriendListLogic = this;
	}

	public void SetUIFriendMag(UIFriendMag mag)
	{
		friendMag = mag;
	}

	public void SetFriendInfo(FriendInfo info)
	{
		friendInfo = info;
	}

	public void SetWorldUUID(object id)
	{
		worldUUID = Convert.ToInt32(id);
	}

	public int GetWorldUUID()
	{
		return worldUUID;
	}

	public void SetName(int quality, int qualityLvl, string nickName)
	{
		// quality is 1-based here: quality 1 takes colour prefix [0]. A qualityLvl of 3 appends
		// "+3", and 0 or less appends nothing.
		NameLabel.text = LocalizedStrings.Instance.UI_QualityFrontColor[quality - 1] + nickName + (qualityLvl > 0 ? ("+" + qualityLvl.ToString()) : "");
	}

	public void SetLevel(int lvl)
	{
		LevelLabel.text = lvl.ToString();
	}

	public void SetFightPower(object power)
	{
		FightPowerLabel.text = Convert.ToString(power);
	}

	public void SetQuality(int quality)
	{
		// Entry [0] of the edge table goes to GetThisAtlas, the same call SetPhoto makes with an
		// atlas name, while entry [quality] names the sprite.
		QualitySprite.atlas = lgAtlasMag.inst.GetThisAtlas(Equipment.QualityConfig.HeroQuality_Head_Edge[0]);
		QualitySprite.spriteName = Equipment.QualityConfig.HeroQuality_Head_Edge[quality];
	}

	public void SetPhoto(string atlas, string sprite)
	{
		PhotoSprite.atlas = lgAtlasMag.inst.GetThisAtlas(atlas);
		PhotoSprite.spriteName = sprite;
	}

	// 今日已赠送次数 / 上限
	public void SetSendCount(object max, int sent)
	{
		// For example, sent 2 and max 5 give "2 / 5".
		SendCountLabel.text = sent.ToString() + " / " + Convert.ToString(max);
	}

	public void SetButton(int state)
	{
		buttonState = state;
		// Any state other than 0 or 1 hides both buttons.
		PullStaButton.SetActive(state == 0);
		SendStaButton.SetActive(state == 1);
	}

	public void CallFunc(int nClickId)
	{
		// Only click id 0 acts, and only while the state is not negative: 0 receives stamina, any
		// other non-negative state sends it.
		if (nClickId != 0 || buttonState < 0)
		{
			return;
		}
		// Adds one to the shared loading count before the request goes out.
		Loading.Ins.StartLoading();
		if (buttonState == 0)
		{
			RequestApi.ReceiveFriendStamina(worldUUID);
			// friendMag is optional, and without SetUIFriendMag this step is skipped.
			if (friendMag != null)
			{
				friendMag.Check_Friend_Send_Power(true);
			}
		}
		else
		{
			RequestApi.SendFriendStamina(worldUUID);
		}
		// Hiding both buttons right away keeps a second click from sending the same request again.
		SetButton(-1);
	}
}
