/*
 * Handles server replies for entering the game server, equipment, skills, map progress, role
 * creation and role info, and copies the parsed values into shared singletons such as
 * PlayerManager.Ins, LevelManager.Ins and UIMgr.Ins. The string-based handlers get raw response
 * text and a network status. They parse the text only when the status is NM_OK and act only on the
 * "r" result code. The int-based handlers get a result code and a dictionary that have already
 * been parsed. HandleRoleInfoResult reloads into the existing PlayerManager.Ins.theMe, so a
 * MainRole must already be set there, for example by HandleCreateRoleResult.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using App.Babies;
using Attributes;
using BattleModel;
using Equipment;

namespace App.GameFlags
{
	public class ServerMessageHandlers
	{
		public static void HandleMeEnterGameServer(string response, int status, string request)
		{
			// The loading indicator is stopped before the status is checked, so it closes on
			// success, timeout, HTTP error and any other status alike.
			Loading.Ins.StopLoading();
			Debug.Log("handle_me_enter_gameserver   " + response);
			if (status == NetResult.NM_OK)
			{
				IDictionary root = (IDictionary)ConfigReader.Deserialize(response);
				string result = root["r"].ToString();
				IDictionary config = root["config"] as IDictionary;
				// The feature config is loaded before "r" is checked, so it is applied even when
				// the result is neither "0" nor "1".
				FeatureFlags.Ins.LoadConfig(config);
				if (result == "0")
				{
					IDictionary data = (IDictionary)root["d"];
					string role = data["role"].ToString();
					PlayerManager.Ins.AccInfo.player_id = data["player_id"].ToString();
					// A role value of "0" sends the player to avatar selection. Any other value is
					// treated as an existing role: its login data is read and player
					// initialisation is requested.
					if (role == "0")
					{
						PlayerManager.Ins.mainState.TryChangeState("selAvatar");
					}
					else
					{
						js_game_user_login_data loginData = default(js_game_user_login_data);
						ServerSyncHandlers.ReadLoginData(ref loginData, data);
						PlayerManager.Ins.SetLoginData(loginData);
						UIMgr.Ins.cur_mainScene_index = 1;
						RequestApi.InitPlayer();
					}
				}
				else if (result == "1")
				{
					IDictionary data = (IDictionary)root["d"];
					PlayerManager.Ins.AccInfo.player_id = data["player_id"].ToString();
					PlayerManager.Ins.mainState.TryChangeState("selAvatar");
				}
				// This runs for every result once the status is NM_OK. Convert.ToInt32 throws if
				// "r" is not numeric.
				FlowState.OnEnterGameServer(Convert.ToInt32(result), response);
			}
			else if (status == NetResult.NM_TIMEOUT)
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab("AF27");
			}
			else if (status == NetResult.NM_HTTP_ERROR)
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab("AF28");
			}
		}

		public static void handle_me_equip_info(string response, int status, string request)
		{
			Debug.Log(response + "handle_me_equip_info");
			if (status == NetResult.NM_OK)
			{
				IDictionary root = (IDictionary)ConfigReader.Deserialize(response);
				string result = root["r"].ToString();
				if (result == "0")
				{
					IList<object> list = root["d"] as IList<object>;
					if (list != null)
					{
						// For each entry, only id and level are passed to SetEquip.
						for (int count = list.Count, index = 0; index < count; index++)
						{
							IDictionary item = (IDictionary)list[index];
							js_game_equip_info equip = default(js_game_equip_info);
							equip.id = Convert.ToInt32(item["id"]);
							equip.quality = Convert.ToInt32(item["quality"]);
							equip.level = Convert.ToInt32(item["level"]);
							PlayerManager.Ins.theMe.SetEquip(equip.id, equip.level);
						}
						// The flag is set whenever "d" is a list, including an empty one. If "d"
						// is missing or not a list, the flag is left unchanged.
						PlayerManager.Ins.theMe.isNetEquipInit = true;
					}
				}
				else
				{
					Debug.LogError("handle_me_equip_info r: " + result);
				}
			}
		}

		public static void handle_me_skill_info(string response, int status, string request)
		{
			Debug.Log(response + "handle_me_skill_info");
			if (status == NetResult.NM_OK)
			{
				IDictionary root = (IDictionary)ConfigReader.Deserialize(response);
				string result = root["r"].ToString();
				if (result == "0")
				{
					IList<object> list = root["d"] as IList<object>;
					if (list != null)
					{
						for (int count = list.Count, index = 0; index < count; index++)
						{
							IDictionary item = (IDictionary)list[index];
							js_game_skill_info skill = default(js_game_skill_info);
							skill.id = Convert.ToInt32(item["id"]);
							skill.quality = Convert.ToInt32(item["quality"]);
							skill.level = Convert.ToInt32(item["level"]);
							int skillGroup = 10000;
							// The list position is used as the slot, and every entry gets group
							// 10000. For example, the third entry goes to slot 2.
							PlayerManager.Ins.theMe.SetSkill(index, skillGroup, skill.id, skill.quality, skill.level);
						}
						PlayerManager.Ins.theMe.isNetSkillInit = true;
					}
				}
				else
				{
					Debug.LogError("handle_user_signup r: " + result);
				}
			}
		}

		public static void handle_map_progress(string response, int status, string request)
		{
			Debug.Log(response + "handle_map_progress");
			if (status == NetResult.NM_OK)
			{
				IDictionary root = (IDictionary)ConfigReader.Deserialize(response);
				string result = root["r"].ToString();
				if (result == "0")
				{
					IDictionary data = (IDictionary)root["d"];
					IDictionary last = (IDictionary)data["last"];
					js_game_level_progress progress = default(js_game_level_progress);
					progress.area_id = Convert.ToInt32(last["area_id"]);
					progress.map_type = Convert.ToInt32(last["map_type"]);
					progress.map_pos = Convert.ToInt32(last["map_pos"]);
					// Elite map progress goes into the epic fields, and every other map type goes
					// into the normal fields. For example, last = {area_id 3, map_type map_elite,
					// map_pos 7} sets curepicAreaID 3 and curepicLevelID 7.
					if (progress.map_type == (int)MapDefs.MapVariant.map_elite)
					{
						LevelManager.Ins.curepicAreaID = progress.area_id;
						LevelManager.Ins.curepicLevelID = progress.map_pos;
					}
					else
					{
						LevelManager.Ins.curAreaID = progress.area_id;
						LevelManager.Ins.curNormalLevelID = progress.map_pos;
					}
				}
				else
				{
					Debug.LogError("handle_user_signup r: " + result);
				}
			}
		}

		public static void HandleCreateRoleResult(int result, IDictionary data, ServerRequest request)
		{
			Loading.Ins.StopLoading();
			if (result == 0)
			{
				IDictionary info = (IDictionary)data["info"];
				IDictionary roleData = (IDictionary)data["data"];
				IDictionary map = (IDictionary)data["map"];
				IDictionary hallow = (IDictionary)data["hallow"];
				object hero = data["hero"];
				object config = data["config"];
				object heroStatus = data["heroStatus"];
				// The as cast yields null when "hero" is not a list, and that null is what
				// LoadEpicList receives.
				IList<object> heroList = hero as IList<object>;
				MainRole me = new MainRole();
				// A fresh MainRole replaces theMe before any data is loaded into it. The loaders
				// then run in a fixed order, and LoadCaptain receives the whole data dictionary.
				PlayerManager.Ins.theMe = me;
				me.LoadRoleData(info);
				me.LoadSkillData(roleData);
				me.LoadLevelProgress(map);
				me.LoadEpicList(heroList);
				me.LoadBabyPack(hallow);
				me.LoadSyncData(config);
				me.SkipLoad(heroStatus);
				me.LoadCaptain(data);
				UIMgr.Ins.cur_mainScene_index = 1;
				PlayerManager.Ins.mainState.TryChangeState("newLeaderState");
				// The current team is refreshed and applied only if one exists.
				TeamInfo team = TeamManager.Instance.GetCurrentTeam();
				if (team != null)
				{
					team.Refresh();
					team.Apply();
				}
				string serverId = ServerManager.Ins.curServerID.ToString();
				string roleName = Convert.ToString(info["name"]);
				string worldId = Convert.ToString(info["world_id"]);
				ServerInfo server = ServerManager.Ins.GetCurrentServer();
				// When there is no current server, the chat connection gets an empty server name
				// instead of null.
				string serverName = string.Empty;
				if (server != null)
				{
					serverName = server.name;
				}
				ChatSender.Connect(serverId, worldId, roleName, serverName);
				// Pending item resources are flushed last, after the role, team and chat are set
				// up.
				ServerSyncHandlers.FlushPendingItemResources();
			}
			else
			{
				Debug.LogError("创建角色返回错误r: " + result);
				// Codes 1 to 5 map to notices EF1 to EF5, code 6 maps to EF13, and 403 passes its
				// literal text as the key. Any other code is only logged.
				if (result == 1)
				{
					NoticeMsg.Ins.CallNoticeMsg1Prefab("EF1");
				}
				else if (result == 2)
				{
					NoticeMsg.Ins.CallNoticeMsg1Prefab("EF2");
				}
				else if (result == 3)
				{
					NoticeMsg.Ins.CallNoticeMsg1Prefab("EF3");
				}
				else if (result == 4)
				{
					NoticeMsg.Ins.CallNoticeMsg1Prefab("EF4");
				}
				else if (result == 5)
				{
					NoticeMsg.Ins.CallNoticeMsg1Prefab("EF5");
				}
				else if (result == 6)
				{
					NoticeMsg.Ins.CallNoticeMsg1Prefab("EF13");
				}
				else if (result == 403)
				{
					NoticeMsg.Ins.CallNoticeMsg1Prefab("角色名字非法字符");
				}
			}
		}

		public static void HandleRoleInfoResult(int result, IDictionary data, ServerRequest request)
		{
			Loading.Ins.StopLoading();
			if (result == 0)
			{
				IDictionary info = (IDictionary)data["info"];
				IDictionary roleData = (IDictionary)data["data"];
				IDictionary map = (IDictionary)data["map"];
				IDictionary hallow = (IDictionary)data["hallow"];
				object hero = data["hero"];
				object config = data["config"];
				object heroStatus = data["heroStatus"];
				IList<object> heroList = hero as IList<object>;
				// Unlike role creation, this loads into the existing theMe without replacing it,
				// then runs the same loader sequence.
				MainRole me = PlayerManager.Ins.theMe;
				me.LoadRoleData(info);
				me.LoadSkillData(roleData);
				me.LoadLevelProgress(map);
				me.LoadEpicList(heroList);
				me.LoadBabyPack(hallow);
				me.LoadSyncData(config);
				me.SkipLoad(heroStatus);
				me.LoadCaptain(data);
				PlayerManager.Ins.mainState.TryChangeState("newLeaderState");
			}
			else
			{
				Debug.LogError("请求角色信息返回错误r: " + result);
			}
		}
	}
}
