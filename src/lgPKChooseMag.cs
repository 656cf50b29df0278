/*
 * Shows arena opponents in fixed UI slots and starts a fight against the one picked. IniPKUI runs
 * the one-time button setup, clears old state, then reads the shared arena player list and fills
 * the slots. A fight button sends its slot index to CB_PK, which remembers that opponent.
 * CB_PKAllow then either starts the battle or drops the choice. QuitPKUI clears everything and
 * restores the home and caption buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Battle;
using Callbacks;
using App.GameFlags;
using App.Inventory;
using BattleModel;

public class lgPKChooseMag : MonoBehaviour 
{

	public GameObject[] objrolelist;
	public UILabel[] PKRoleName;
	public UILabel[] PKRoleRank;
	public UILabel[] PKRoleLv;
	public GameObject[] objFightBT;
	private lgInfoItem[] io;
	bool isInit = false;
	/// <summary>
	/// Set by CB_PK and cleared on a decline or by ClearData; CB_PKAllow sends it to MainGameLogic.
	/// </summary>
	private WorldPlayer selectedRole;
	private GameObject mainGameLogic;
	private lgShowPlayerInfoEve[] playerInfoEves;
	private List<WorldPlayer> pkRoleList = new List<WorldPlayer>();
	/// <summary>
	/// The number of slots filled is the smallest of this, the list size and the slot count: 8
	/// players, 6 slots and a limit of 5 show 5.
	/// </summary>
	public int PKRoleNumLimit = 5;

	void IniBT()
	{
		io = new lgInfoItem[objFightBT.Length];
		if (playerInfoEves == null)
			playerInfoEves = new lgShowPlayerInfoEve[PKRoleName.Length];
		int i = 0;
		for (i = 0; objFightBT != null && i < objFightBT.Length; i++)
		{
			io[i] = objFightBT[i].GetComponent<lgInfoItem>();
			if (io[i] == null)
				io[i] = objFightBT[i].AddComponent<lgInfoItem>();

			// The id given here is the slot index that CB_PK later reads from ids[0].
			io[i].SetItemId(i);
			io[i].ItemButton = io[i].gameObject;
			io[i].SetUseItemButtonCallBack(gameObject,"CB_PK");
		}

		for (i = 0; PKRoleName != null && i < PKRoleName.Length; i++)
		{
			GameObject parentObj = PKRoleName[i].transform.parent.gameObject;
			playerInfoEves[i] = parentObj.GetComponent<lgShowPlayerInfoEve>();
			if (playerInfoEves[i] == null)
				playerInfoEves[i] = parentObj.AddComponent<lgShowPlayerInfoEve>();

			playerInfoEves[i].isShowTeam = true;
			playerInfoEves[i].isShowAddDelBt = false;
		}

		if (mainGameLogic == null)
			mainGameLogic = GameObject.Find("MainGameLogic");
	}
	
	
	public void CB_PK(int[] ids)
	{
		BattleManager2.Ins.formation = BattleManager2.FormationKind.kJJC;
		BattleManager2.Ins.B();
		PopInformationWindow.ins.ShowInitCamp();

		// The slot index also indexes pkRoleList and io, so both must still be filled for this
		// slot.
		int i = ids [0];
		
		CampGrid.Ins.PKChooseMagid = i;
		CampGrid.Ins.PKChooseMagObj = this;
		selectedRole = pkRoleList [i];
		io [i].setItemCanUse (true);
	} 

	public void CB_PKAllow(int i)
	{
		ArenaCallbacks.Ins.QS_PK_OBJ = null;
		ArenaCallbacks.Ins.QS_Fun = string.Empty;
		// Zero goes on to the battle; any other value only drops the selected opponent.
		if (i == 0)
		{
			PlayerManager.Ins.ComeFrom = 2;
			PlayerManager.Ins.From2Menu = 5;
			PlayerManager.Ins.mainState.TryChangeState("fightState");
			// The battle map comes from the map id held by ArenaCallbacks.
			BattleInfo info = BattleMapDb.Ins.A(ArenaCallbacks.Ins.mapID);
			if (mainGameLogic)
			{
				mainGameLogic.SendMessage("SetDuType", 2, SendMessageOptions.DontRequireReceiver);
				mainGameLogic.SendMessage("SetPKRole", selectedRole, SendMessageOptions.DontRequireReceiver);
				mainGameLogic.SendMessage("loadBattleScene", info, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			selectedRole = null;
		}
	}


	public void IniPKUI()
	{
		if(!isInit)
		{
			isInit = true;
			IniBT();	
		}
		// ClearUI must run before GetPKRoleInfo, because it still reads the old pkRoleList to
		// return models to the pool and then nulls it.
		ClearData();
		ClearUI();
		GetPKRoleInfo();
		IniPKRoleList();

		UIIndexPanelLogic.Ins.ShowComeHomeBt(false);
		UIDungeonMag.Ins.SetShowCaptionBt(false);
	}
	
	public void QuitPKUI()
	{
		ClearData();
		ClearUI();

		UIIndexPanelLogic.Ins.OpenCome_HomeBt();
		UIDungeonMag.Ins.SetShowCaptionBt(true);
	}
	
	//清除数据内存
	private void ClearData()
	{
		selectedRole = null;
	}
	
	//清除UI
	private void ClearUI()
	{
		// Before IniBT has run, io is not created, so there is nothing to clear.
		if(!isInit)
			return;

		int i = 0;
		for(i = 0 ; i < io.Length ; i++)
		{
			io[i].setItemCanUse(false);
			objFightBT[i].SetActive(false);
		}

		for(i = 0 ; i < PKRoleName.Length ; i++)
		{
			PKRoleName[i].text = string.Empty;
			PKRoleName[i].gameObject.SetActive(false);
		}

		for(i = 0 ; i < PKRoleRank.Length ; i++)
		{
			PKRoleRank[i].text = string.Empty;
			PKRoleRank[i].gameObject.SetActive(false);
		}

		for(i = 0 ; i < PKRoleLv.Length ; i++)
		{
			PKRoleLv[i].text = string.Empty;
			PKRoleLv[i].gameObject.SetActive(false);
		}

		for(i = 0 ; i < creatroleList.Count ; i++)
		{
			creatroleList[i].transform.Find("lbi").SendMessage("DestroySelf");
			creatroleList[i].SetActive(false);
			creatroleList[i].transform.parent = null;
			// Each model goes back to the pool under its player's model name.
			AssetPool.myInst.A(pkRoleList[i].player.prop.fbxName, creatroleList[i]);
		}
		creatroleList.Clear();
		pkRoleList = null;
	}
	
	//请求PK角色
	private void QS_GetPKRoleInfo()
	{
		// Subscribing comes before the request so the update event is not missed; CB_GetPKRoleInfo
		// unsubscribes, so it handles only one update.
		GameEvents.Subscribe(GameEvents.PK_LIST_UPDATE, new CancelHandler(CB_GetPKRoleInfo));
		ArenaCallbacks.Ins.d();
	}

	public void CB_GetPKRoleInfo()
	{
		GameEvents.Unsubscribe(GameEvents.PK_LIST_UPDATE, new CancelHandler(CB_GetPKRoleInfo));
		GetPKRoleInfo();
		IniPKRoleList();
	}


	private void GetPKRoleInfo()
	{
		// This keeps a reference to the shared arena list rather than making a copy.
		pkRoleList = ArenaCallbacks.Ins.list_pkPlayer;
	}

	/// <summary>
	/// Models made by IniPKRoleList, kept so ClearUI can hand them back to AssetPool.
	/// </summary>
	List<UnityEngine.GameObject> creatroleList = new List<UnityEngine.GameObject>();
	public void IniPKRoleList()
	{
		if(pkRoleList!=null && objrolelist!=null)
		{
			for(int i=0; i < pkRoleList.Count && i < objrolelist.Length && i < PKRoleNumLimit; i++)
			{
				if(objrolelist [i] != null && pkRoleList[i]!=null)
				{
					GameObject role = lgAtlasMag.inst.creatrole (pkRoleList[i].player, objrolelist [i],false,2);
					// A slot whose model could not be made keeps its labels and button hidden.
					if(role!=null)
					{
						PKRoleName[i].gameObject.SetActive(true);
						PKRoleRank[i].gameObject.SetActive(true);
						PKRoleLv[i].gameObject.SetActive(true);
						io[i].gameObject.SetActive(true);

						// Quality starts at 1, so quality 1 uses the first colour prefix.
						PKRoleName[i].text = LocalizedStrings.Instance.UI_QualityFrontColor[pkRoleList[i].player.prop.quality - 1] + pkRoleList[i].player.NickName;
						PKRoleRank[i].text = LocalizedStrings.Instance.Paiming + ":"+pkRoleList[i].fightRank.ToString();
						PKRoleLv[i].text = LocalizedStrings.Instance.UI_DU_NeedLv + pkRoleList[i].player.lvl.ToString();

						io[i].setItemCanUse(true);

						creatroleList.Add(role);
						playerInfoEves[i].SetRoleInfo(pkRoleList[i]);
					}
				}
			}
		}
	}

	public List<WorldPlayer> GetRoleList()
	{
		return pkRoleList;
	}

	public WorldPlayer GetRole()
	{
		return selectedRole;
	}
}
