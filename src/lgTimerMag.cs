/*
 * Holds a list of pending timers on a clock that advances by scaled frame time while running and
 * not paused. When the clock reaches a timer's GoToThisTime, a message built from that timer's
 * fields is queued on MessageDispatcher and the timer is removed. TimerGo(true) must be called
 * first, because AddOneTimer refuses timers while the clock is stopped. StopTimer also drops the
 * cached instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AiOrders;

public class lgTimerMag : MonoBehaviour
{
	private static lgTimerMag myInst;
	public static lgTimerMag Instance
	{
		get
		{
			if(!myInst)
			{
				GameObject tObj = GameObject.Find("MainGameLogic");
				if(tObj)
				{
					myInst = tObj.GetComponent<lgTimerMag>();
				}
				if(!myInst)
				{
					myInst = tObj.gameObject.AddComponent<lgTimerMag>();
				}
			}
			return myInst;
		}
	}
	#region private data
	public bool TimerIsGo = false;
	public bool TimerIsPause = false;
	public float TimeScale = 1.0f;
	private float TimerBase = 0;
	public int BatchInTimer = 0;
	private List<TimerData_> mTimerDatas = new List<TimerData_>(0);
	#endregion
	#region func MonoBehaviour
	void Start()
	{
	}
	void Update()
	{
		if(TimerIsGo && !TimerIsPause)
		{
			float dt_Ticks = Time.deltaTime;
			// TimeScale stretches or freezes the clock; 0 stops time without pausing.
			UpdataTimerList(dt_Ticks*TimeScale);
		}
	}

	#endregion
	#region figure func
	public void UpdataTimerList(float DT_Time)
	{
		// GoToThisTime is compared against this running total, so a timer due in 3 s should hold
		// GetTimerBaseTime() + 3.
		TimerBase += DT_Time;
		int i = 0;
		// The index advances only when nothing was removed, because removal shifts the next timer
		// into slot i.
		while(i < mTimerDatas.Count)
		{
			if(TimerBase >= mTimerDatas[i].GoToThisTime)
			{
				MessageData_ temp_MSG = new MessageData_();
				TimerData_ temp_TD_ThisMessage = mTimerDatas[i];
				temp_MSG.ThisMessage = temp_TD_ThisMessage.ToTimeSendThisMsg;
				TimerData_ temp_TD_f_data = mTimerDatas[i];
				temp_MSG.f_data = temp_TD_f_data.f_data;
				TimerData_ temp_TD_f_data2 = mTimerDatas[i];
				temp_MSG.f_data2 = temp_TD_f_data2.f_data2;
				temp_MSG.str_data = mTimerDatas[i].MsgData;
				MessageDispatcher.Instance.QueueMessage(temp_MSG);
				mTimerDatas.Remove(mTimerDatas[i]);
			}
			else
			{
				i++;
			}
		}
	}
	#endregion
	#region func data
	public bool AddOneTimer(TimerData_ TD)
	{
		// Pausing does not block adding; only a stopped clock does.
		if(TimerIsGo)
		{
			mTimerDatas.Add(TD);
			return true;
		}
		else
		{
			return false;
		}
	}
	/// <summary>
	/// Removes only the first timer with that message kind.
	/// </summary>
	public bool DelOneTimer(GameMessageKind ToTimeSendThisMsg)
	{
		for(int i = 0; i < mTimerDatas.Count ; i++)
		{
			if(mTimerDatas[i].ToTimeSendThisMsg == ToTimeSendThisMsg)
			{
				mTimerDatas.Remove(mTimerDatas[i]);
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// All three values must match, and f_data is compared with exact float equality.
	/// </summary>
	public bool DelOneTimer(GameMessageKind ToTimeSendThisMsg,float f_data,string msgdata)
	{
		for(int i = 0; i < mTimerDatas.Count ; i++)
		{
			TimerData_ temp_TD = mTimerDatas[i];
			if(temp_TD.ToTimeSendThisMsg == ToTimeSendThisMsg)
			{
				TimerData_ temp_TD_f_data = mTimerDatas[i];
				if(temp_TD_f_data.f_data == f_data)
				{
					if(mTimerDatas[i].MsgData == msgdata)
					{
						mTimerDatas.Remove(mTimerDatas[i]);
						return true;
					}
				}
			}
		}
		return false;
	}
	public void SetTimerScale(float scale)
	{
		// Negative scales are ignored and the old scale is kept.
		if(scale >= 0)
		{
			TimeScale = scale;
		}
	}
	
	public float GetTimerBaseTime()
	{
		return TimerBase;
	}
	#endregion
	#region public data
	public void TimerGo(bool isTrue)
	{
		// Calling with false also clears all timers and resets the clock to 0.
		TimerIsGo = isTrue;
		TimerIsPause = false;
		mTimerDatas.Clear();
		TimerBase = 0;
	}
	public void ClearTimerList()
	{
		mTimerDatas.Clear();
	}
	public void StopTimer()
	{
		ClearTimerList();
		TimerIsGo = false;
		TimerIsPause = false;
		TimerBase = 0;
		// Drops the cached instance so the next Instance access looks it up again.
		myInst = null;
	}
	#endregion
	
	public void PauseTimer(bool isPause)
	{
		TimerIsPause = isPause;
	}
}
