/*
 * On click, opens the role watch view for a player. It uses WorldPlayer data given through
 * SetRoleInfo if there is any; otherwise it requests the player by world id from the arena or
 * world service, and the reply arrives through ShowPlayerInfo by name.
 */
using UnityEngine;
using Battle;
using Game.Core;

//点击玩家头像查看玩家信息
public class lgShowPlayerInfoEve : MonoBehaviour
{
	public bool isShowTeam;
	public bool isShowAddDelBt;
	public bool isjjc;

	int worldId;
	WorldPlayer roleInfo;

	public void SetWorldId(int id)
	{
		worldId = id;
		// Dropping the cached data forces a request for the new id.
		roleInfo = null;
	}

	public void SetRoleInfo(WorldPlayer info)
	{
		roleInfo = info;
		worldId = info.world_uuid;
	}

	void OnClick()
	{
		if (roleInfo != null)
		{
			ShowPlayerInfo(roleInfo);
			return;
		}
		WorldPlayerManager.Instance.CB_Obj = gameObject;
		WorldPlayerManager.Instance.CallbackFun = "ShowPlayerInfo";
		if (isjjc)
		{
			WorldPlayerManager.Instance.RequestArenaPlayer(worldId);
		}
		else
		{
			WorldPlayerManager.Instance.RequestWorldPlayer(worldId);
		}
	}

	void ShowPlayerInfo(WorldPlayer info)
	{
		// The callback target is cleared so that later replies are no longer routed here.
		WorldPlayerManager.Instance.CB_Obj = null;
		WorldPlayerManager.Instance.CallbackFun = string.Empty;
		if (info != null)
		{
			uiRoleWatchMag.inst.openRoleWatch(info, isShowTeam, isShowAddDelBt, isShowAddDelBt);
		}
	}
}
