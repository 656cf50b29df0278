/*
 * Drives one stage slot in the expedition list UI. IniSome takes the stage's opponent and reward
 * info plus the current progress, and sorts the slot into cleared, current or locked. That choice
 * sets the chest sprites, the reward markers, the opponent model and the method a click calls.
 * Clicks are routed back to the owning lgyuanzhenMag, either to claim a reward or to open the
 * challenge view.
 */
using UnityEngine;
using System;
using App.Inventory;

public class lgyuanzhenItem : MonoBehaviour {

	public int posid;
	public UILabel Name;
	public GameObject RoleRoot;
	public GameObject RoleBg;
	public UISprite Baoxiang;
	public UILabel jingbi;
	public GameObject ClearObj;
	public GameObject BaoxiangObj;
	public GameObject RoleObj;
	public GameObject QRoleObj;
	public UISprite MidBaoxiang;
	public UIButtonMessage dianjiBT;
	public GameObject lingjiangpupian;
	public GameObject Tzyilingqiobj;
	public GameObject Tzjiangliobj;
	int Progress;
	private Battle.WorldPlayer player;
	Callbacks.PassRewardInfo itemyzGroup;
	int NowProgress;
	private GameObject thisrolemode;
	lgyuanzhenMag YuanhzenMag;
	int bt_state;
	public lgyuanzhenItem()
	{
	}

	public void IniSome(lgyuanzhenMag mag,Battle.WorldPlayer indata,Callbacks.PassRewardInfo indata2,int nowprogress)
	{
		Progress=indata2.Progress_id;
		player=indata;
		itemyzGroup=indata2;
		NowProgress=nowprogress;
		YuanhzenMag=mag;
		
		if(Name!=null)
		{
			Name.text=LocalizedStrings.Instance.UI_di+LocalizedStrings.Instance.ToChineseNumeral(Progress)+LocalizedStrings.Instance.UI_zhan;
		}
		jingbi.text=indata2.ThisReward.coin.ToString();
			// HasReceive 0 picks the closed-chest sprite list and any other value the open-chest
			// list. The atlas name comes from entry 0 of the list and the sprite from baoxiangid.
			if(itemyzGroup.HasReceive==0)
			{
				string atlasname=LocalizedStrings.Instance.str_baoxiang[0];
				Baoxiang.atlas =lgAtlasMag.inst.GetThisAtlas(atlasname);
				Baoxiang.spriteName=LocalizedStrings.Instance.str_baoxiang[indata2.baoxiangid];
			}
			else
			{
				string atlasname=LocalizedStrings.Instance.str_baoxiang_open[0];
				Baoxiang.atlas =lgAtlasMag.inst.GetThisAtlas(atlasname);
				Baoxiang.spriteName=LocalizedStrings.Instance.str_baoxiang_open[indata2.baoxiangid];
			}
			
			// Stages below NowProgress show both reward and model, the current stage shows only
			// the model, and later stages show neither.
			if(Progress<NowProgress)
			{
				Showreward(true);
				Showrole(true);
			}
			else if(Progress==NowProgress)
			{
				Showreward(false);
				Showrole(true);
			}
			else
			{
				Showreward(false);
				Showrole(false);
			}
				SetBT();
	}
	/// <summary>
	/// bt_state is 0 for a locked stage, 1 for cleared with HasReceive nonzero, 2 for cleared with
	/// HasReceive 0, and 3 for the current stage. Example: Progress 2, NowProgress 5 and HasReceive
	/// 0 give 2, so a click calls ShowRewardUI.
	/// </summary>
	void SetBT()
	{
		bt_state=0;
		if(Progress<NowProgress)
		{
			bt_state=1;
			if(itemyzGroup.HasReceive==0)
			{
				bt_state=2;
			}
		}
		else if(Progress==NowProgress)
		{
			bt_state=3;
		}

		// UIButtonMessage sends functionName to target on click; state 0 clears both, so a locked
		// slot does nothing when clicked.
		if(dianjiBT!=null)
		{
			if(bt_state==0)
			{
				dianjiBT.target=null;
				dianjiBT.functionName=string.Empty;
			}
			if(bt_state==2)
			{
				dianjiBT.target=gameObject;
				dianjiBT.functionName="ShowRewardUI";
			}
			if(bt_state==1||bt_state==3)
			{
				dianjiBT.target=gameObject;
				dianjiBT.functionName="ShowPkUI";
			}
		}
	}
	void Showreward(bool show)
	{
		ClearObj.SetActive(false);
		BaoxiangObj.SetActive(false);
		if(Tzyilingqiobj!=null)
		{
			Tzyilingqiobj.SetActive(false);
		}
		if(Tzjiangliobj!=null)
		{
			Tzjiangliobj.SetActive(false);
		}
	
		// The small tag is set for every stage, while the big chest or clear mark below is shown
		// only for cleared stages.
		if(itemyzGroup.HasReceive==0)
		{
			if(Tzjiangliobj!=null)
			{
				Tzjiangliobj.SetActive(true);
			}
		}
		else
		{
			if(Tzyilingqiobj!=null)
			{
				Tzyilingqiobj.SetActive(true);
			}
		}
		
		if(show)
		{

			if(itemyzGroup.HasReceive==0)
			{
				BaoxiangObj.SetActive(true);
				if(lingjiangpupian!=null)
				{
					lingjiangpupian.SetActive(false);
				}
				MidBaoxiang.atlas =lgAtlasMag.inst.GetThisAtlas(LocalizedStrings.Instance.str_baoxiang[0]);
				MidBaoxiang.spriteName=LocalizedStrings.Instance.str_baoxiang[itemyzGroup.baoxiangid];
			}
			else
			{
				ClearObj.SetActive(true);
			}
		}
	}
	void Showrole(bool show)
	{
		if(show)
		{
			// The model is created once and cached in thisrolemode.
			if(thisrolemode==null)
			{

				thisrolemode =lgAtlasMag.inst.creatrole(player.player,RoleRoot,false,2); 
			}
		}
		else
		{
	
			if(thisrolemode!=null)
			{
				// Before release, the model's lbi child is told to DestroySelf, and the model is
				// detached and returned to AssetPool under its fbxName.
				thisrolemode.transform.Find("lbi").SendMessage("DestroySelf");
				thisrolemode.SetActive(false);
				thisrolemode.transform.parent=null;
				AssetPool.myInst.unLoadThisGoods(player.player.prop.fbxName,thisrolemode);
			}
		}
		QRoleObj.SetActive(!show);
		RoleObj.SetActive(show);
	}
	public void ShowRewardUI()
	{
		if(lingjiangpupian!=null)
		{
			lingjiangpupian.SetActive(true);
		}

		MidBaoxiang.atlas =lgAtlasMag.inst.GetThisAtlas(LocalizedStrings.Instance.str_baoxiang_open[0]);
		MidBaoxiang.spriteName=LocalizedStrings.Instance.str_baoxiang_open[itemyzGroup.baoxiangid];
		
		if(YuanhzenMag!=null)
		{
			YuanhzenMag.GetReward(Progress);
		}
	}
	public void ShowPkUI()
	{
		// Checks the state again, so only cleared-and-claimed or current slots open the challenge
		// view.
		if(bt_state==1||bt_state==3)
		{
			if(YuanhzenMag!=null)
			{
				YuanhzenMag.showTiaozhanUI(Progress,bt_state);
			}
		}
	}
	public void Quit()
	{
		// The model goes back to the pool before the slot itself is destroyed.
		Showrole(false);
		gameObject.SetActive(false);
		gameObject.transform.parent=null;
		
		Destroy (gameObject);
	}
}
