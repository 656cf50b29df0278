/*
 * Shows system trumpet messages on their own board, with a state machine like the player
 * trumpet's. Case 0 picks or repeats a message from TrumpetManager list index 2. The board opens
 * once, then the label slides in from x 800 to 0, stays for the message's own time and slides out
 * to -1200. With nothing queued the board closes, and after beIdleTime a random message from the
 * system reserve list is shown. The machine runs only while mBoard is set and not paused.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Core;

public class xiaoLaBaSysShow : MonoBehaviour{
	
	public static xiaoLaBaSysShow Inst;
	public float msgFlyOut=5;
	public int reserveOldMsgLv=5;
	public int reserveOldMsgCount=6;
	public float beIdleTime = 4*1;
	public float msgStopTime = 6*1;
	/// <summary>
	/// Duration of the slide-in. The hold that follows uses each message's time field.
	/// </summary>
	public float msgFlyTime = 0.5f*1;
	public xiaoLaBaInput msgInputBoard;
	public UILabel SysLabel;
	public GameObject mBoard;
	public static xiaoLaBaSysShow inst
	{
		get{
			return Inst;
		}
	}

	private float crtMsgDTime;
	private float crtMsgDTime2;
	private float crtMsgDTime3;
	private float crtMsgDTime4;
	private int crtLvScrLv;
	private int CurLabIndex;
	private bool BgIsOpen;
	private TrumpetMessage CrtSysMsg;
	private bool isPause;
	private bool PauseOpen;
	// Use this for initialization
	private void Awake()
	{
		SysLabel.gameObject.SetActive(false);

		BgIsOpen = false;
		
		Inst = this;
	}
	
	void OnDestroy()
	{
		Inst = null;
	}

	void Start () {
		
	}
	/// <summary>
	/// Drops the board reference, so Update stops until mBoard is assigned again.
	/// </summary>
	public void CloseUI()
	{
		CurLabIndex = 0;
		if(mBoard != null)
		{
			mBoard.gameObject.SetActive(false);
			mBoard = null;
		}
	}
	public void PauseXiaolaba(bool ispause)
	{
		isPause = ispause;
		// Records in PauseOpen whether pausing hid the board, so unpausing restores only a board
		// it hid.
		if(mBoard != null && mBoard.gameObject.activeInHierarchy)
		{
			if(ispause)
			{
				PauseOpen = true;
				mBoard.gameObject.SetActive(false);
			}
		}
		
		if(!ispause)
		{
			if(PauseOpen)
			{
				PauseOpen = false;
				if(mBoard != null)
					mBoard.gameObject.SetActive(true);
			}
		}
	}
	void Update () {
		
		if(isPause)
			return;

		if(mBoard == null)
			return;

		
		switch(CurLabIndex)
		{
		case 0:
			var mgr = TrumpetManager.Instance;
			List<List<TrumpetMessage>> Lvlist = mgr.labaLvList;
			
			
			if(CrtSysMsg != null && CrtSysMsg.curRepeat>0)
			{
				CrtSysMsg.curRepeat --;
			}
			else
			{
				if(CrtSysMsg != null)
				{
					// A finished message whose level equals reserveOldMsgLv goes to
					// MoveToSysReserve, other positive levels are removed, and reserve picks at -1
					// get their repeats reset.
					if(crtLvScrLv>0)
					{
						if(crtLvScrLv == reserveOldMsgLv)
						{
							mgr.MoveToSysReserve(CrtSysMsg,crtLvScrLv,reserveOldMsgCount);
						}
						else
						{
							mgr.RemoveMessage(CrtSysMsg);
						}
						
					}
					else
					{
						CrtSysMsg.ResetRepeat();
					}
				}
				CrtSysMsg = null;
				crtLvScrLv = -1;

				// Only list index 2 is read, which gives level 3. With the default reserveOldMsgLv
				// of 5, finished messages are removed unless the value is set to 3.
				for(int lv=Lvlist.Count-1;lv>-1;lv--)
				{
					if(lv==2)
					{
						List<TrumpetMessage> crtlist = Lvlist[lv];
						if(crtlist.Count>0)
						{
							CrtSysMsg = crtlist[0];
							crtLvScrLv = lv+1;
						}
					}

					if(CrtSysMsg !=null)
					{
						break;
					}
				}
			}
			
			crtMsgDTime2 = 0;
			crtMsgDTime = 0;

			// An empty queue closes the board and clears BgIsOpen, so the next message reopens it
			// through case 2.
			if(CrtSysMsg == null)
			{
				mBoard.gameObject.SetActive(false);
				BgIsOpen = false;
				crtMsgDTime4 = 0;
				CurLabIndex = 41;
				return;
			}
			else
			{
				// When the board is already open, case 2 is skipped and the text goes straight
				// through case 1 and the slide in case 33.
				if(BgIsOpen)
				{
					if(CrtSysMsg !=null)
						CurLabIndex = 1;
				}
				else
				{
					CurLabIndex = 2;
				}
			}
			
			break;
		case 1:
			SysLabel.text = CrtSysMsg.lastMsg;
			
			SysLabel.gameObject.SetActive(true);
			
			crtMsgDTime = 0;
			CurLabIndex = 33;
			break;
		case 2:
			mBoard.gameObject.SetActive(true);
			BgIsOpen = true;
			CurLabIndex =30;
			break;
			
		case 30:
			
			SysLabel.gameObject.SetActive(true);
			SysLabel.text = CrtSysMsg.lastMsg;
			
			crtMsgDTime = 0;
			CurLabIndex =31;
			break;
			
		case 31:
			crtMsgDTime += Time.deltaTime;
			if(crtMsgDTime >= msgFlyTime)
			{
				crtMsgDTime2 = 0;
				CurLabIndex = 40;
				crtMsgDTime = msgFlyTime;
			}
			
			// Example: msgFlyTime 0.5 and 0.25 s elapsed give 0.5, so x = Lerp(800, 0, 0.5) = 400.
			float TimePer = crtMsgDTime/msgFlyTime;
			
			Vector3 startPos = SysLabel.transform.localPosition;
			startPos.x = Mathf.Lerp(800,0,TimePer);
			SysLabel.transform.localPosition = startPos;
			
			
			break;
			
		case 33:

			crtMsgDTime += Time.deltaTime;
			if(crtMsgDTime >= msgFlyTime)
			{
				crtMsgDTime2 = 0;
				CurLabIndex = 40;
				crtMsgDTime = msgFlyTime;
			}
			
			TimePer = crtMsgDTime/msgFlyTime;
			
			startPos = SysLabel.transform.localPosition;
			startPos.x = Mathf.Lerp(800,0,TimePer);
			SysLabel.transform.localPosition = startPos;

			
			
			break;
		case 40:
			
			crtMsgDTime2 += Time.deltaTime;
			// The hold time is set per message.
			if(crtMsgDTime2 >= CrtSysMsg.time)
			{
				CurLabIndex =3;
				crtMsgDTime3 = 0;
			}
			
			break;
			
		case 3:
			crtMsgDTime3 += Time.deltaTime;
			
			if(crtMsgDTime3 >= msgFlyOut)
			{
				CurLabIndex=0;
				crtMsgDTime3 = msgFlyOut;
			}
			
			// With msgFlyOut 5, the label moves 240 units per second from 0 to -1200.
			TimePer = crtMsgDTime3/msgFlyOut;
			startPos = SysLabel.transform.localPosition;
			startPos.x = Mathf.Lerp(0,-1200,TimePer);
			
			SysLabel.transform.localPosition = startPos;
			
			
			
			
			break;
		case 41:
			if(TrumpetManager.Instance.allListCount > 0)
			{
				CurLabIndex = 0;
			}
			else
			{
				crtMsgDTime4 += Time.deltaTime;
				if(crtMsgDTime4 >= beIdleTime)
				{
					List<TrumpetMessage> sysList = TrumpetManager.Instance.SysreserveLabaList;
					
					if(sysList.Count>0)
					{
						// Picked messages keep level -1, so case 0 resets rather than removes
						// them.
						CrtSysMsg = sysList[Random.Range(0,sysList.Count)];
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

}
