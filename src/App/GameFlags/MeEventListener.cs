/*
 * Lazily created singleton that, once RegisterEvents runs, answers seventeen named events by
 * refreshing UI managers, playing sounds, showing notices or stopping the loading indicator. Two
 * pieces of state must be set from outside first: SummonCreater receives the summon result
 * messages, and the delegate given to SetCallback is invoked on QUA_UP_ME_SUCC. Handlers run
 * synchronously inside GameEvents.Dispatch, so an exception here stops the remaining handlers for
 * that event.
 */
using UnityEngine;
using System;
using Attributes;
using App.Babies;
using Callbacks;

namespace App.GameFlags
{
	public class MeEventListener
	{
		UpdateHandler updateHandler;
		public GameObject SummonCreater;
		public MeEventListener(){}
		static MeEventListener instance;
		public static MeEventListener Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new MeEventListener();
				}
				return instance;
			}
		}
		public void RegisterEvents()
		{
			GameEvents.Subscribe(GameEvents.ME_EQUIP_UPDATE,new CancelHandler(OnMeEquipUpdate));
			// ME_EQUIP_UPDATE gets two handlers, and they run in this order on each dispatch.
			GameEvents.Subscribe(GameEvents.ME_EQUIP_UPDATE, new CancelHandler(OnHeroEventFired));
			GameEvents.Subscribe(GameEvents.PACK_UPDATE, new CancelHandler(OnPackUpdate));
			GameEvents.Subscribe(GameEvents.PACK_RES_UPDATE, new CancelHandler(OnResourcePackUpdate));
			GameEvents.Subscribe(GameEvents.ARENA_INIT, new CancelHandler(OnArenaInit));


			GameEvents.Subscribe(GameEvents.SO_COMBO, new CancelHandler(OnSoCombo));
			GameEvents.Subscribe(GameEvents.SO_COMBO_GET, new CancelHandler(OnSoComboGet));
			GameEvents.Subscribe(GameEvents.SO_INIT_EVENT, new CancelHandler(OnSoInitEvent));
			GameEvents.Subscribe(GameEvents.CALL_SUCC_EVENT, new CancelHandler(OnCallSucceeded));
			GameEvents.Subscribe(GameEvents.CALL_FAIL_EVENT, new CancelHandler(OnCallFailed));
			GameEvents.Subscribe(GameEvents.EXCHANGE_SUCC_EVENT, new CancelHandler(OnExchangeSucceeded));

			GameEvents.Subscribe(GameEvents.QUA_UP_ME_SUCC, new CancelHandler(OnQuaUpMeSucceeded));
			GameEvents.Subscribe(GameEvents.REWARD_UPDATE, new CancelHandler(OnRewardUpdate));
			GameEvents.Subscribe(GameEvents.SHEN_QI_UPGRADE_SUCC, new CancelHandler(OnShenQiUpgradeSucceeded));
			GameEvents.Subscribe(GameEvents.SHEN_QI_UPGRADE_FAIL, new CancelHandler(OnShenQiUpgradeFailed));
			GameEvents.Subscribe(GameEvents.BABY_PACK_BUY_SUCC, new CancelHandler(OnBabyPackBuySucceeded));
			GameEvents.Subscribe(GameEvents.EPIC_REFLASH_SUCC, new CancelHandler(OnEpicReflashSucceeded));
		}
		public void SetCallback(UpdateHandler handler)
		{
			updateHandler = handler;
		}
		public void OnMeEquipUpdate()
		{
			Debug.Log("这个是ME的事件监听器");
		}
		public void OnHeroEventFired()
		{
			Debug.Log("这个是主角的事件监听器");
		}
		public void OnPackUpdate()
		{
			// The inventory list is refreshed only while its manager instance exists.
			if (UIInventoryMag.Ins != null)
			{
				UIInventoryMag.Ins.OnNetOK();
			}
			Debug.Log("道具包裹更新");
		}
		public void OnResourcePackUpdate()
		{
			Debug.Log("资源包裹更新");
		}
		public void OnArenaInit()
		{
			// There is no existence check here, so UIPVPMag.Ins must exist whenever ARENA_INIT is
			// dispatched.
			UIPVPMag.Ins.UpdateItems();
		}
		public void OnSoInitEvent()
		{
			
		}
		public void OnSoCombo()
		{
		}
		public void OnSoComboGet()
		{
			// Requires the main state machine to hold a SoState under "sostate". The event name is
			// appended to its list_sleep_event rather than acted on here.
			var soState = (PlayerManager.Ins.mainState.GetState("sostate") as SoState);
				soState.list_sleep_event.Add( GameEvents.SO_COMBO_GET);
		}
		public void OnCallSucceeded()
		{
			if (SummonCreater != null)
			{
				// SendMessage calls HeroSucceedSummon on every script on the object, and Unity
				// logs an error when no script has it. When SummonCreater is null, the result is
				// dropped.
				SummonCreater.SendMessage("HeroSucceedSummon");
			}
		}
		public void OnCallFailed()
		{
			if (SummonCreater != null)
			{
				SummonCreater.SendMessage("HeroFailSummon");
			}
		}
		public void OnExchangeSucceeded()
		{
			SoundMag.Ins.Play("DUI11");
			HeroListMag.Ins.UpdateSoul();
			if (SummonHeroAnimation.Ins != null)
			{
				SummonHeroAnimation.Ins.UpdateModel();
			}
		}
		public void OnQuaUpMeSucceeded()
		{
			// Calls the delegate from SetCallback, which must be set before this event fires.
			updateHandler();
		}
		public void OnRewardUpdate()
		{
			// Without an award manager the method returns before the task panel check, so neither
			// panel is refreshed.
			if (UIAwardMag.Ins == null)
			{
				return;
			}
			if (UIAwardMag.Ins.GetPanelState())
			{
				// Each open panel is emptied and then refilled, and closed panels are left as they
				// are.
				UIAwardMag.Ins.ClearItem();
				UIAwardMag.Ins.UpdateItems();
			}
			if (UITaskMag.Ins.GetPanelState())
			{
				UITaskMag.Ins.ClearItem();
				UITaskMag.Ins.UpdateItems();
			}
		}
		public void OnShenQiUpgradeSucceeded()
		{
			EquipMag.Ins.ClearEquip();
			EquipMag.Ins.UpdateItem();
			EquipMag.Ins.UpdateUpgradeDetail();
			SoundMag.Ins.Play("HALLOW1");
			NoticeMsg.Ins.CallNoticeMsg1Prefab("DT33");
		}
		public void OnShenQiUpgradeFailed()
		{
			NoticeMsg.Ins.CallNoticeMsg1Prefab("DT34");
		}
		public void OnBabyPackBuySucceeded()
		{
			Loading.Ins.StopLoading();
			// Passes the count of list_rest_babys and the total baby count to the hero list panel.
			lgHeroListPlanMag.Ins.SetPackageValue(BabyPackManager.Ins.list_rest_babys.Count, BabyPackManager.Ins.GetTotalBabyCount());
		}
		public void OnEpicReflashSucceeded()
		{
			UIDungeonMag.Ins.FlashMapInfo();
			Loading.Ins.StopLoading();
		}
	}
}
