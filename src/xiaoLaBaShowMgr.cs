/*
 * Plays scrolling player trumpet messages in a shared notice panel. Update runs a state machine on
 * CurLabIndex: 0 picks or repeats a message from TrumpetManager, 2 opens the background, 30 sets
 * the text and timings, 31 scrolls it in, 40 holds it, and 3 scrolls it out and returns to 0.
 * State 41 idles and, after beIdleTime, shows a random reserve message. Awake looks up the panel
 * by path and registers the instance, and PauseXiaolaba freezes the whole machine.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Core;

public class xiaoLaBaShowMgr : MonoBehaviour{

	public static xiaoLaBaShowMgr Inst;
	public float msgFlyOutTime;
	/// <summary>
	/// When a finished message's level equals this value, it is passed to MoveToReserve with
	/// reserveOldMsgCount instead of being removed.
	/// </summary>
	public int reserveOldMsgLv=5;
	public int reserveOldMsgCount=6;
	public float beIdleTime = 4*1;
	public float msgStopTime = 6*1;
	public float msgFlyTime = 10*1;
	public xiaoLaBaInput msgInputBoard;
	public UILabel CurMsgLabel;
	private UILabel[] showLabel = new UILabel[2];
	public static xiaoLaBaShowMgr inst
	{
		get{
			return Inst;
		}
	}
	private GameObject BG_Trumpet;
	private TweenScale tween_bg;
	private TweenAlpha tween_img;
	private float posx1;
	private float posx2;
	private float endpos;
	private float crtMsgDTime;
	private float crtMsgDTime2;
	private float crtMsgDTime3;
	private float crtMsgDTime4;
	private float crtMsgDTime5;
	private float wordLength;
	private int crtLvScrLv;
	/// <summary>
	/// Counts the panel lookups that Update retries while BG_Trumpet is missing.
	/// </summary>
	private int notCheckXiaolabaTime;
	private int CurLabIndex;
	private bool BgIsOpen;
	private TrumpetMessage crtReadMsg;
	private bool isPause;
	private bool PauseOpen;
	// Use this for initialization
	private void Awake()
	{
		GameObject UINotice =  GameObject.Find("UI_Notice (2D)");
		BG_Trumpet = UINotice.transform.Find("Camera_UI/Anchor/Panel_Share/Panel_Trumpet").gameObject;
		showLabel[0] = BG_Trumpet.transform.Find("Panel_Label/Label1").gameObject.GetComponent<UILabel>();
		showLabel[1] = BG_Trumpet.transform.Find("Panel_Label/Label2").gameObject.GetComponent<UILabel>();
		
		tween_bg = BG_Trumpet.transform.Find("BG").gameObject.GetComponent<TweenScale>();
		tween_img = BG_Trumpet.transform.Find("Panel_IMG_Trumpet").gameObject.GetComponent<TweenAlpha>();
		
		BG_Trumpet.gameObject.SetActive(false);
		showLabel[0].gameObject.SetActive(false);
		showLabel[1].gameObject.SetActive(false);
		tween_img.gameObject.SetActive(false);

		posx1=showLabel[0].transform.position.x;
		posx2=showLabel[1].transform.position.x;
		endpos = posx1 + Mathf.Abs(posx1-posx2);
		BgIsOpen = false;

		Inst = this;
	}

	void OnDestroy()
	{
		Inst = null;
	}

	void Start () {
	
	}
	public void CloseUI()
	{
		CurLabIndex = 0;
		if(BG_Trumpet != null)
		{
			BG_Trumpet.gameObject.SetActive(false);
			notCheckXiaolabaTime = 0;
		}
	}
	/// <summary>
	/// Hides the panel only if it is visible and records that in PauseOpen, so unpausing reopens it
	/// only when this pause hid it. Update returns early while paused, so no timer advances.
	/// </summary>
	public void PauseXiaolaba(bool ispause)
	{
		isPause = ispause;
		if(BG_Trumpet.gameObject.activeInHierarchy)
		{
			if(ispause)
			{
				PauseOpen = true;
				BG_Trumpet.gameObject.SetActive(false);
			}

		}

		if(!ispause)
		{
			if(PauseOpen)
			{
				PauseOpen = false;
				BG_Trumpet.gameObject.SetActive(true);
			}

		}

	}
	void Update () {
	
	    if(isPause)
			return;

		if(BG_Trumpet == null)
		{
			// Retries the lookup on up to 11 frames, with the counter running from 0 to 10.
			if(notCheckXiaolabaTime <=10)
			{
				GameObject UINotice =  GameObject.Find("UI_Notice (2D)");
				BG_Trumpet = UINotice.transform.Find("Camera_UI/Anchor/Panel_Share/Panel_Trumpet").gameObject;
				notCheckXiaolabaTime++;
			}
			return;
		}
		switch(CurLabIndex)
		{
		case 0:
			var mgr = TrumpetManager.Instance;
			List<List<TrumpetMessage>> Lvlist = mgr.labaLvList;
			
			
			// A message with repeats left is shown again and its count decremented.
			if(crtReadMsg != null && crtReadMsg.curRepeat>0)
			{
				crtReadMsg.curRepeat --;
			}
			else
			{
				if(crtReadMsg != null)
				{
					// Messages picked from the reserve carry level -1, so they get their repeats
					// reset rather than being removed.
					if(crtLvScrLv>0)
					{
						if(crtLvScrLv == reserveOldMsgLv)
						{
							mgr.MoveToReserve(crtReadMsg,crtLvScrLv,reserveOldMsgCount);
						}
						else
						{
							mgr.RemoveMessage(crtReadMsg);
						}

					}
					else
					{
						crtReadMsg.ResetRepeat();
					}
				}
				crtReadMsg = null;
				crtLvScrLv = -1;

				// Only list index 3 is read, and its level is stored as 4. With the default
				// reserveOldMsgLv of 5, such a message is removed when it finishes unless the
				// value is set to 4.
				for(int lv=Lvlist.Count-1;lv>-1;lv--)
				{
					if(lv==3)
					{
						List<TrumpetMessage> crtlist = Lvlist[lv];
						if(crtlist.Count>0)
						{
							crtReadMsg = crtlist[0];
							crtLvScrLv = lv+1;
						}
					}

					if(crtReadMsg !=null)
					{
						break;
					}
				}
			}


			crtMsgDTime2 = 0;
			crtMsgDTime = 0;

			// The background is hidden each time, so case 2 can replay its scale tween from the
			// start.
			BG_Trumpet.gameObject.SetActive(false);

			if(crtReadMsg == null)
			{
				crtMsgDTime4 = 0;
				CurLabIndex = 41;
				return;
			}
			else
			{
				CurLabIndex = 2;
			}


			break;

		case 2:
			tween_bg.Reset();
			tween_bg.Play(true);
			
			tween_img.gameObject.SetActive(false);
			BG_Trumpet.gameObject.SetActive(true);
			BgIsOpen = true;
			crtMsgDTime5 = 0;
			CurLabIndex = 30;
			break;
			
		case 30:
			CurMsgLabel.gameObject.SetActive(true);
			CurMsgLabel.text = crtReadMsg.lastMsg;
			CheckTime(crtReadMsg.lastMsg);
			crtMsgDTime = 0;
			CurLabIndex =31;
			break;
		case 31:
			crtMsgDTime5 += Time.deltaTime;
			// The trumpet icon fades in once 0.3 s have passed since the background opened.
			if(crtMsgDTime5 > 0.3f)
			{
				tween_img.Play(true);
				tween_img.gameObject.SetActive(true);
			}
			crtMsgDTime += Time.deltaTime;
			if(crtMsgDTime >= msgFlyTime)
			{
				crtMsgDTime2 = 0;
				CurLabIndex = 40;
				// Clamped so that the last frame places the label exactly at -240.
				crtMsgDTime = msgFlyTime;
			}
			
			// Example: msgFlyTime 10 and 5 s elapsed give 0.5, so x = Lerp(300, -240, 0.5) = 30.
			float crtTimePer = crtMsgDTime/msgFlyTime;
			
			Vector3 startPos = CurMsgLabel.transform.localPosition;
			startPos.x = Mathf.Lerp(300,-240,crtTimePer);
			CurMsgLabel.transform.localPosition = startPos;
			
			break;
			
		case 40:
			
			crtMsgDTime2 += Time.deltaTime;
			if(crtMsgDTime2 >= msgStopTime)
			{
				CurLabIndex =3;
				crtMsgDTime3 = 0;
			}
			
			break;
			
		case 3:
			crtMsgDTime3 += Time.deltaTime;
			
			if(crtMsgDTime3 >= msgFlyOutTime)
			{
				CurLabIndex=0;
				crtMsgDTime3 = msgFlyOutTime;
			}
			
			crtTimePer = crtMsgDTime3/msgFlyOutTime;
			startPos = CurMsgLabel.transform.localPosition;
			startPos.x = Mathf.Lerp(-240,-240-wordLength,crtTimePer);
			
			CurMsgLabel.transform.localPosition = startPos;
			
			
			
			
			break;
		case 41:
			var mgr2 = TrumpetManager.Instance;
			
			// Any queued message ends the idle wait early.
			if(mgr2.allListCount > 0)
			{
				CurLabIndex = 0;
			}
			else
			{
				crtMsgDTime4 += Time.deltaTime;
				if(crtMsgDTime4 >= beIdleTime)
				{
					List<TrumpetMessage> sysList = mgr2.reserveLabaList;
					if(sysList.Count>0)
					{
						// Reserve picks keep level -1, so case 0 resets their repeat count instead
						// of removing them.
						crtReadMsg = sysList[Random.Range(0,sysList.Count)];
						
						crtLvScrLv = -1;
						CurLabIndex = 2;
					}
					else
					{
						CurLabIndex = 0;
					}
					
				}
				
			}
			
			break;
		}
		
	
	}

	void CheckTime(string msg)
	{
		// Splits the text at the first full-width colon; the prefix includes the colon, and 16 is
		// taken off both counts. Example: text length 50 and prefix 20 give _playNameLenth 4 and a
		// 14-character body. The fly-out then takes (14+4)×0.05 = 0.9 s over 18×25 = 450 units.
		string playerName = msg.Substring(0,msg.IndexOf('：')+1);
		int _playNameLenth = playerName.Length - 16;
		string SendMsg = msg.Substring(msg.IndexOf('：')+1,msg.Length - playerName.Length - 16);
		msgFlyOutTime = (SendMsg.Length+_playNameLenth) *0.05f;
		wordLength = (SendMsg.Length+_playNameLenth)*25;
		
		
	}
}
