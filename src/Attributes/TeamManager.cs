/*
 * Tracks the player's saved teams as Gg entries in list_team. Team 1 is the default lineup, ids
 * 10001 to 10003 are fixed special teams, and 100 plus a baby id gives a per-baby team.
 * LoadFromData rebuilds the list from a server dictionary, puts the player in slot 0 of team 1,
 * refreshes captain flags and marks the current team's roles as fighting. Edit methods return 0 on
 * success, -1 for a missing team and -2 when the membership check fails; most then post the whole
 * list, serialized by SerializeTeams, as a troop setTeam request. Responses stop the loading
 * indicator and may notify CB_obj through SendMessage with CB_fun.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BattleModel;
using Events;
using App.Babies;
using App.GameFlags;
using Attributes;
using App.Inventory;
using Equipment;

namespace Attributes
{
	public class TeamManager:GameModule
	{
		private static TeamManager instance;

		/// <summary>
		/// Set only by SetCaptainRole and compared by reference in IsCaptain; it is separate from
		/// each Gg's captain_id.
		/// </summary>
		private HeroData captain;

		public int cur_team_id;

		public GameObject CB_obj;

		public List<Gg> list_team = new List<Gg>();

		/// <summary>
		/// Added to a baby id to form that baby's team id, so baby 7 maps to team 107.
		/// </summary>
		public int ZY_ID_offset = 100;

		public int baby_max = 5;

		public int JJCTeamId = 10001;

		public int JDCTeamId = 10002;

		public int YZTeamId = 10003;

		/// <summary>
		/// False only after ApplyCurrentTeam ran without the player's own role; in that state
		/// EnsureCaptainInit applies the team again.
		/// </summary>
		public bool is_init_captain = true;

		/// <summary>
		/// Message name that the set-team response handlers send to CB_obj; an empty string turns
		/// the notification off.
		/// </summary>
		public string CB_fun = string.Empty;

		public static TeamManager Instance
		{
			get
			{
				if (instance == null)
				{
					TeamManager.instance = new TeamManager();
				}
				return TeamManager.instance;
			}
		}
		/// <summary>
		/// Makes the player's own role occupy slot 0 of team 1.
		/// </summary>
		private void MoveMeToFront()
		{
			Gg team = this.GetTeamById(1);
			if (team.roles[0] == null)
			{
				if (PlayerManager.Ins.theMe != null)
				{
					team.roles[0] = (HeroData)PlayerManager.Ins.theMe;
					return;
				}
			}
			else if (team.roles[0] != PlayerManager.Ins.theMe)
			{
				// The previous occupant of slot 0 moves to the first empty slot from index 1; if
				// no slot is empty, the assignment below overwrites it.
				for (int i = 1; i < team.roles.Count; i++)
				{
					if (team.roles[i] == null)
					{
						team.roles[i] = team.roles[0];
						break;
					}
				}
				team.roles[0] = (HeroData)PlayerManager.Ins.theMe;
			}
		}

		public override void Reset()
		{
			this.ClearTeams();
		}

		private void ClearTeams()
		{
			this.cur_team_id = 0;
			this.list_team.Clear();
			this.is_init_captain = true;
		}

		public Gg GetCurrentTeam()
		{
			// Linear search; if team ids repeat, the earliest entry in list_team is returned.
			for (int i = this.list_team.Count, num = 0; num < i; num++)
			{
				Gg team = this.list_team[num];
				if (team.teamID == this.cur_team_id)
				{
					return team;
				}
			}
			return null;
		}

		public Gg GetTeamById(int teamId)
		{
			for (int i = this.list_team.Count, num = 0; num < i; num++)
			{
				Gg team = this.list_team[num];
				if (team.teamID == teamId)
				{
					return team;
				}
			}
			return null;
		}

		public bool IsCaptain(HeroData role)
		{
			return role == this.captain;
		}

		public List<HeroData> GetTeamRoles()
		{
			List<HeroData> list = new List<HeroData>();
			Gg team = this.GetCurrentTeam();
			if (team == null)
			{
				return list;
			}
			// Every branch adds the entry, so the result mirrors team.roles in slot order, null
			// slots included.
			for (int i = team.roles.Count, j = 0; j < i; j++)
			{
				HeroData role = team.roles[j];
				if (role == null)
				{
					list.Add(role);
				}
				else if (role.e() == 0)
				{
					list.Add(role);
				}
				else
				{
					list.Add(role);
				}
			}
			return list;
		}

		public HeroData GetRoleByPos(int roleId)
		{
			List<HeroData> list = this.GetTeamRoles();
			for (int i = list.Count, j = 0; j < i; j++)
			{
				HeroData role = list[j];
				if (role != null && role.e() == roleId)
				{
					return role;
				}
			}
			return null;
		}

		public HeroData GetRoleOrReserve(int roleId)
		{
			HeroData role = this.GetRoleByPos(roleId);
			if (role != null)
			{
				return role;
			}
			// Falls back to DestinyManager's calling partner when no role in the current team has
			// that e() value.
			return DestinyManager.Instance.FindCallingPartner(roleId);
		}

		public List<HeroData> GetPresentRoles()
		{
			List<HeroData> list = this.GetTeamRoles();
			List<HeroData> list2 = new List<HeroData>();
			for (int i = list.Count, j = 0; j < i; j++)
			{
				HeroData role = list[j];
				if (role != null)
				{
					list2.Add(role);
				}
			}
			return list2;
		}

		public void SetCaptainRole(HeroData role)
		{
			this.captain = role;
		}

        private void CreateDefaultTeam()
        {
            // Used when the server reports current as 0: builds a single team 1 holding only the
            // player's role at position 1, then applies it.
            this.cur_team_id = 1;
            Gg team = new Gg();
            team.teamID = 1;
            team.captain_id = 0;
            team.A((HeroData)PlayerManager.Ins.theMe, 1);
            this.list_team.Add(team);
            this.ApplyCurrentTeam();
		}

		public void LoadFromData(object data)
		{
			this.ClearTeams();
			IDictionary dictionary = data as IDictionary;
			// A current value of 0 means there are no saved teams, so a default team is built and
			// table is never read.
			int num = System.Convert.ToInt32(dictionary["current"]);
			if (num == 0)
			{
				this.CreateDefaultTeam();
				return;
			}
			this.cur_team_id = num;
			List<object> list = dictionary["table"] as List<object>;
			for (int i = list.Count, j = 0; j < i; j++)
			{
				IDictionary dictionary2 = list[j] as IDictionary;
				Gg team = new Gg();
				team.teamID = System.Convert.ToInt32(dictionary2["id"]);
				team.captain_id = System.Convert.ToInt32(dictionary2["captain"]);
				List<object> list2 = dictionary2["row"] as List<object>;
				for (int k = list2.Count, l = 0; l < k; l++)
				{
					// Row codes: 0 is the player's own role, -1 is an empty slot, and any other
					// value is a baby looked up in BabyPackManager. Row index l is passed as
					// position l + 1.
					int num2 = System.Convert.ToInt32(list2[l]);
					if (num2 == 0)
					{
                        team.A((HeroData)PlayerManager.Ins.theMe, l + 1);
					}
					else
					{
						if (num2 == -1)
						{
							continue;
						}
						int num3 = 0;
						HeroData role = BabyPackManager.Ins.FindBabyWithIndex(num2, ref num3);
						if (role == null)
						{
							// An unknown baby or one that is not called is logged and its slot
							// left unfilled, and the load continues.
							Debug.LogError("宝宝列表中无队伍的人" + num2);
						}
						else if (!role.is_call)
						{
							Debug.LogError("出战队伍中有未召唤的英雄 错误" + num2);
						}
                        else
                        {
                            team.A(role, l + 1);
                        }
					}
				}
				this.list_team.Add(team);
				// Team 1 gets the player moved to the front; every other team gets its isCaptain
				// flags matched to its captain_id.
				if (team.teamID == 1)
				{
					this.MoveMeToFront();
				}
				if (team.teamID != 1)
				{
					this.RefreshCaptainFlags(team.teamID);
				}
			}
			// Runs after every team is added so that GetCurrentTeam can find cur_team_id; partner
			// data is then loaded from the same dictionary.
			this.ApplyCurrentTeam();
			DestinyManager.Instance.LoadPartnerData(data);
		}

		private void ApplyCurrentTeam()
		{
			Gg team = this.GetCurrentTeam();
			if (team == null)
			{
				return;
			}
			// All babies are rested first, then only the roles in the current team are set to
			// baby_fight.
			BabyPackManager.Ins.RestAllBabies(true);
			for (int i = team.roles.Count, j = 0; j < i; j++)
			{
				HeroData role = team.roles[j];
				if (role != null)
				{
					role.State = BabyStatus.baby_fight;
				}
			}
			// If the player's role is not loaded, team.a() is skipped and is_init_captain stays
			// false until EnsureCaptainInit retries.
			if (PlayerManager.Ins.theMe != null)
			{
				team.a();
				this.is_init_captain = true;
				return;
			}
			this.is_init_captain = false;
		}

		private void RefreshCaptainFlags(int teamId)
		{
			Gg team = this.GetTeamById(teamId);
			if (team == null)
			{
				return;
			}
			// Two passes: the first clears every flag, the second sets it on roles whose e()
			// equals captain_id. A captain_id that no role holds leaves every role unflagged.
			int i = team.roles.Count;
			for (int j = 0; j < i; j++)
			{
				HeroData role = team.roles[j];
				if (role != null)
				{
					role.isCaptain = false;
				}
			}
			for (int k = 0; k < i; k++)
			{
				HeroData role2 = team.roles[k];
				if (role2 != null && role2.e() == team.captain_id)
				{
					role2.isCaptain = true;
				}
			}
		}

		public void EnsureCaptainInit()
		{
			if (!this.is_init_captain)
			{
				this.ApplyCurrentTeam();
			}
		}

		public string SerializeTeams()
		{
			// Side effect: an unset current id is stored as 1 before serializing.
			if (this.cur_team_id == 0)
			{
				this.cur_team_id = 1;
			}
			// The format is the current id and a comma, then teams separated by semicolons. Each
			// team is its id, its slot values joined by underscores, and a colon before
			// captain_id. Current team 1 holding values 0, 12 and an empty slot with captain 12
			// gives 1,1_0_12_-1:12.
			string text = this.cur_team_id.ToString() + ",";
			for (int i = this.list_team.Count, j = 0; j < i; j++)
			{
				Gg team = this.list_team[j];
				string entry = (j != 0) ? ";" : string.Empty;
				string teamText = team.teamID.ToString();
				int count = team.roles.Count;
				if (team.teamID == 1)
				{
					// Called before team 1's slots are read, so the serialized row reflects the
					// player in slot 0.
					this.MoveMeToFront();
				}
				for (int k = 0; k < count; k++)
				{
					HeroData role = team.roles[k];
					teamText += "_" + ((role != null) ? role.e().ToString() : "-1");
				}
				teamText += ":" + team.captain_id.ToString();
				text += entry + teamText;
			}
			return text;
		}

		public string GetRoleNames()
		{
			string text = string.Empty;
			List<HeroData> list = this.GetPresentRoles();
			for (int i = list.Count, j = 0; j < i; j++)
			{
				HeroData role = list[j];
				if (role != null)
				{
					// Present roles contain no nulls, so the separator goes before every name
					// except the first.
					if (j > 0)
					{
						text += ";";
					}
					text += role.A();
				}
			}
			return text;
		}

		public int AddRoleAt(HeroData role, int index, int slot)
		{
			Gg team = this.GetCurrentTeam();
			if (team == null)
			{
				return -1;
			}
			// Returns -2 when team.A(role) returns true. This edits the current team locally and
			// sends nothing to the server.
			if (team.A(role))
			{
				return -2;
			}
			team.A(role, slot);
			return 0;
		}

		public int RemoveRole(HeroData role, int index)
		{
			Gg team = this.GetCurrentTeam();
			if (team == null)
			{
				return -1;
			}
			if (!team.A(role))
			{
				return -2;
			}
			team.a(role);
			return 0;
		}

		public int AddBabyRole(HeroData role, int babyId, int slot)
		{
			int num = this.ZY_ID_offset + babyId;
			Gg team = this.GetTeamById(num);
			if (team == null)
			{
				return -1;
			}
			if (team.A(role))
			{
				return -2;
			}
			team.A(role, slot);
			// The loading indicator started here is stopped in OnSetTeamSuccess when the response
			// arrives.
			Loading.Ins.StartLoading();
			this.SendTeamUpdate();
			return 0;
		}

		public int RemoveBabyRole(HeroData role, int babyId)
		{
			int num = this.ZY_ID_offset + babyId;
			Gg team = this.GetTeamById(num);
			if (team == null)
			{
				return -1;
			}
			if (!team.A(role))
			{
				return -2;
			}
			team.a(role);
			Loading.Ins.StartLoading();
			this.SendTeamUpdate();
			return 0;
		}

		public int AddJJCRole(HeroData role, int slot)
		{
			Gg team = this.GetTeamById(this.JJCTeamId);
			if (team == null)
			{
				return -1;
			}
			if (team.A(role))
			{
				return -2;
			}
			team.A(role, slot);
			Loading.Ins.StartLoading();
			this.SendTeamUpdate();
			return 0;
		}

		public int RemoveJJCRole(HeroData role)
		{
			Gg team = this.GetTeamById(this.JJCTeamId);
			if (team == null)
			{
				return -1;
			}
			if (!team.A(role))
			{
				return -2;
			}
			team.a(role);
			Loading.Ins.StartLoading();
			this.SendTeamUpdate();
			return 0;
		}

		public int AddJDCRole(HeroData role, int slot)
		{
			Gg team = this.GetTeamById(this.JDCTeamId);
			if (team == null)
			{
				return -1;
			}
			if (team.A(role))
			{
				return -2;
			}
			team.A(role, slot);
			Loading.Ins.StartLoading();
			this.SendTeamUpdate();
			return 0;
		}

		public int RemoveJDCRole(HeroData role)
		{
			Gg team = this.GetTeamById(this.JDCTeamId);
			if (team == null)
			{
				return -1;
			}
			if (!team.A(role))
			{
				return -2;
			}
			team.a(role);
			Loading.Ins.StartLoading();
			this.SendTeamUpdate();
			return 0;
		}

		public int AddYZRole(HeroData role, int slot)
		{
			Gg team = this.GetTeamById(this.YZTeamId);
			if (team == null)
			{
				return -1;
			}
			if (team.A(role))
			{
				return -2;
			}
			team.A(role, slot);
			Loading.Ins.StartLoading();
			this.SendTeamUpdate();
			return 0;
		}

		public int RemoveYZRole(HeroData role)
		{
			Gg team = this.GetTeamById(this.YZTeamId);
			if (team == null)
			{
				return -1;
			}
			if (!team.A(role))
			{
				return -2;
			}
			team.a(role);
			Loading.Ins.StartLoading();
			this.SendTeamUpdate();
			return 0;
		}

		public int ReplaceRole(HeroData newRole)
		{
			Gg team = this.GetCurrentTeam();
			if (team == null)
			{
				return -1;
			}
			for (int i = team.roles.Count, j = 0; j < i; j++)
			{
				HeroData role = team.roles[j];
				if (role != null)
				{
					// Matches by e() value, not by reference. The replacement takes over isCaptain
					// and State, so its fight and captain status carry over.
					if (role.e() == newRole.e())
					{
						newRole.isCaptain = role.isCaptain;
						newRole.State = role.State;
						team.roles[j] = newRole;
						return 0;
					}
				}
			}
			return -2;
		}

		public int SetCaptain(HeroData role)
		{
			Gg team = this.GetCurrentTeam();
			if (team == null)
			{
				Debug.LogError("未有出战列表。。。");
				return -1;
			}
			// A role whose e() is 0 clears captain_id without any membership check; any other role
			// must pass team.A(role), or -2 is returned.
			if (role.e() == 0)
			{
				team.captain_id = 0;
			}
			else
			{
				if (team.A(role))
				{
					team.captain_id = role.e();
				}
				else
				{
					return -2;
				}
			}
			return 0;
		}

		/// <summary>
		/// Follows the same rules as SetCaptain, but for the team with the given id instead of the
		/// current team.
		/// </summary>
		public int SetCaptainInTeam(HeroData role, int teamId)
		{
			Gg team = this.GetTeamById(teamId);
			if (team == null)
			{
				Debug.LogError("未有出战列表。。。");
				return -1;
			}
			if (role.e() == 0)
			{
				team.captain_id = 0;
			}
			else
			{
				if (team.A(role))
				{
					team.captain_id = role.e();
				}
				else
				{
					return -2;
				}
			}
			return 0;
		}

		public Gg GetBabyTeam(int babyId)
		{
			int value = this.ZY_ID_offset + babyId;
			Gg team = this.GetTeamById(value);
			if (team == null)
			{
				return null;
			}
			// Each special-team getter calls a() on the team before returning it.
			team.a();
			return team;
		}

		public Gg GetJJCTeam()
		{
			Gg team = this.GetTeamById(this.JJCTeamId);
			if (team == null)
			{
				return null;
			}
			team.a();
			return team;
		}

		public Gg GetJDCTeam()
		{
			Gg team = this.GetTeamById(this.JDCTeamId);
			if (team == null)
			{
				return null;
			}
			team.a();
			return team;
		}

		public Gg GetYZTeam()
		{
			Gg team = this.GetTeamById(this.YZTeamId);
			if (team == null)
			{
				return null;
			}
			team.a();
			return team;
		}

		public void OnRoleSlotChanged(int slot, HeroData role, int index)
		{
		}

		public void OnRoleSlotCleared(int slot, HeroData role, int index)
		{
		}

		public int CreateBabyTeam(int babyId)
		{
			int num = this.ZY_ID_offset + babyId;
			Gg current = this.GetCurrentTeam();
			if (current == null)
			{
				return -1;
			}
			// An existing team keeps its roles. Only a new team is added to list_team and given
			// team.A(current) before its id is set.
			Gg team = this.GetTeamById(num);
			if (team == null)
			{
				team = new Gg();
				this.list_team.Add(team);
				team.A(current);
			}
			team.teamID = num;
			this.SendTeamSetting(babyId);
			return 0;
		}

		public int CreateJJCTeam()
		{
			int jjcteamId = this.JJCTeamId;
			Gg current = this.GetCurrentTeam();
			if (current == null)
			{
				return -1;
			}
			Gg team = this.GetTeamById(jjcteamId);
			if (team == null)
			{
				team = new Gg();
				this.list_team.Add(team);
				team.A(current);
			}
			team.teamID = jjcteamId;
			this.SendTeamSetting(jjcteamId);
			return 0;
		}

		public int CreateJDCTeam()
		{
			int jdctamId = this.JDCTeamId;
			Gg current = this.GetCurrentTeam();
			if (current == null)
			{
				return -1;
			}
			Gg team = this.GetTeamById(jdctamId);
			if (team == null)
			{
				team = new Gg();
				this.list_team.Add(team);
				team.A(current);
			}
			team.teamID = jdctamId;
			this.SendTeamSetting(jdctamId);
			return 0;
		}

		public int CreateYZTeam()
		{
			int yzteamId = this.YZTeamId;
			Gg current = this.GetCurrentTeam();
			if (current == null)
			{
				return -1;
			}
			Gg team = this.GetTeamById(yzteamId);
			if (team == null)
			{
				team = new Gg();
				this.list_team.Add(team);
				List<HeroData> list = new List<HeroData>();
				list.AddRange(current.roles.ToArray());
				for (int i = 0; i < list.Count; i++)
				{
					// A new YZ team copies the current team's slots but nulls roles below level
					// 20, so a level-19 role is dropped and a level-20 role is kept.
					if (list[i] != null && list[i].lvl < 20)
					{
						list[i] = null;
					}
				}
				team.roles = list;
			}
			team.teamID = yzteamId;
			this.SendTeamSetting(yzteamId);
			return 0;
		}

		public void SendTeamSetting(int teamId)
		{
			// Posts the full serialized team list with a callback that does nothing and without a
			// loading indicator.
			ServerRequest fs = new ServerRequest();
			fs.id = NetworkManager.Ins.a();
			fs.M = "troop";
			fs.aji = "setTeam";
			string str = TeamManager.Instance.SerializeTeams();
			fs.P = str;
			fs.A(new DataCallback(TeamManager.OnEmptyCallback));
			NetworkManager.Ins.A(fs);
		}

		public void SendTeamUpdate()
		{
			ServerRequest fs = new ServerRequest();
			fs.id = NetworkManager.Ins.a();
			fs.M = "troop";
			fs.aji = "setTeam";
			string str = TeamManager.Instance.SerializeTeams();
			fs.P = str;
			fs.A(new DataCallback(TeamManager.OnSetTeamCallback));
			NetworkManager.Ins.A(fs);
		}

		public void SendSuming()
		{
			// Sends the present roles' A() strings, joined by semicolons, as a troop setSuming
			// request.
			string value = this.GetRoleNames();
			ServerRequest fs = new ServerRequest();
			fs.id = NetworkManager.Ins.a();
			fs.M = "troop";
			fs.aji = "setSuming";
			fs.P = value;
			fs.A(new DataCallback(BabyPackManager.HandleNoOpCallbackA));
			NetworkManager.Ins.a(fs);
		}

		public int SetCaptainAndSend(HeroData role)
		{
			// The team is changed locally before the request, and a failed response does not
			// restore the old captain_id.
			int num = this.SetCaptain(role);
			if (num != 0)
			{
				Debug.LogError("设置队长错误：  " + num);
				return num;
			}
			ServerRequest fs = new ServerRequest();
			fs.id = NetworkManager.Ins.a();
			fs.M = "troop";
			fs.aji = "setTeam";
			string str = TeamManager.Instance.SerializeTeams();
			fs.P = str;
			fs.A(new DataCallback(TeamManager.OnSetCaptainCallback));
			NetworkManager.Ins.A(fs);
			// Loading starts after the request is queued; OnSetTeamResponse stops it.
			Loading.Ins.StartLoading();
			return 0;
		}

		public int SetCaptainInTeamAndSend(HeroData role, int teamId)
		{
			int num = this.SetCaptainInTeam(role, teamId);
			if (num != 0)
			{
				Debug.LogError("设置队长错误：  " + num);
				return num;
			}
			ServerRequest fs = new ServerRequest();
			fs.id = NetworkManager.Ins.a();
			fs.M = "troop";
			fs.aji = "setTeam";
			string str = TeamManager.Instance.SerializeTeams();
			fs.P = str;
			fs.A(new DataCallback(TeamManager.OnSetCaptainCallback));
			NetworkManager.Ins.A(fs);
			Loading.Ins.StartLoading();
			return 0;
		}

		public void OnSetTeamResponse(int code, IDictionary data, ServerRequest request)
		{
			Loading.Ins.StopLoading();
			if (code != 0)
			{
				Debug.LogError("设置队长错误：   " + code);
			}
			// Unlike OnSetTeamSuccess, this notifies the callback object with the code even when
			// the request failed.
			if ((UnityEngine.Object)this.CB_obj != (UnityEngine.Object)null && this.CB_fun != string.Empty)
			{
				this.CB_obj.SendMessage(this.CB_fun, code, SendMessageOptions.DontRequireReceiver);
			}
		}

		public void OnSetTeamSuccess(int code, IDictionary data, ServerRequest request)
		{
			Loading.Ins.StopLoading();
			if (code != 0)
			{
				// On failure the method returns here, so CB_obj is not notified.
				return;
			}
			if ((UnityEngine.Object)this.CB_obj != (UnityEngine.Object)null && this.CB_fun != string.Empty)
			{
				this.CB_obj.SendMessage(this.CB_fun, code, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>
		/// These static adapters route network callbacks to the singleton's instance handlers.
		/// </summary>
		public static void OnSetCaptainCallback(int code, IDictionary data, ServerRequest request)
		{
			TeamManager.Instance.OnSetTeamResponse(code, data, request);
		}

		public static void OnEmptyCallback(int code, IDictionary data, ServerRequest request)
		{
		}

		public static void OnSetTeamCallback(int code, IDictionary data, ServerRequest request)
		{
			TeamManager.Instance.OnSetTeamSuccess(code, data, request);
		}


	}
}
