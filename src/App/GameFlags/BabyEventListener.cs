/*
 * Lazily created singleton that hooks two parameterless handlers into the shared event table
 * through GameEvents, and each RegisterEvents call adds them again. SetHandler must run before
 * QUA_UP_GODDESS_SUCC is dispatched, because that handler calls the stored ResetHandler before it
 * plays a sound and shows a notice.
 */
using UnityEngine;
using Callbacks;

namespace App.GameFlags
{
	public class BabyEventListener
	{
		public BabyEventListener() { }
		static BabyEventListener instance;
		public static BabyEventListener Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new BabyEventListener();
				}
				return instance;
			}
		}
		ResetHandler resetHandler;
		public void RegisterEvents()
		{
			GameEvents.Subscribe(GameEvents.FIGHT_BABY_UPDATE, new CancelHandler(OnFightBabyUpdate));
			GameEvents.Subscribe(GameEvents.QUA_UP_GODDESS_SUCC, new CancelHandler(OnGoddessQuaUpSucceeded));
		}
		public void SetHandler(ResetHandler handler)
		{
			resetHandler = handler;
		}
		public void OnFightBabyUpdate()
		{
			Debug.Log("宝宝升级了");
		}
		public void OnGoddessQuaUpSucceeded()
		{
			resetHandler();
			SoundMag.Ins.Play("ROLE2");
			NoticeMsg.Ins.CallNoticeMsg1Prefab("BT11");
		}
	}
}
