/*
 * Shows the family panel for a player already in a family and turns its buttons into UnionManager
 * requests. Awake binds each button to a method of this object by name; clicking a member row
 * stores that member's world id, and the member buttons act on it. ComeInfoUnion redraws
 * everything from UnionManager's cached theUinion, so that data must be filled before it runs. The
 * After methods run once a request completes: some redraw from the cache, others request the
 * member list again or show a notice.
 */
using UnityEngine;
using System.Collections.Generic;
using App.Babies;
using App.Inventory;
using Game.Core;

namespace App.GameFlags
{
	// 已加入家族的家族信息面板: 家族信息, 成员列表 (点一行选中该成员), 对选中成员膜拜/踢出/任命, 领膜拜奖励, 加副本次数, 打家族BOSS, 改宣言, 退出
	public class lgHaveUnionMsg : MonoBehaviour
	{
		public static lgHaveUnionMsg Ins;

		public UILabel UnionName;
		public UILabel UnionID;
		public UILabel MemberNum;
		public UILabel UnionWord;
		public UILabel UnionCoin;
		public UILabel BossInfo;
		public UIInput WordInputText;
		public GameObject MemberItemPrefab;
		public GameObject MembersGrid;
		public GameObject CloseButton;
		public GameObject WorshipButton;
		public GameObject KickButton;
		public GameObject SetOldMemberButton;
		public GameObject SetLeaderButton;
		public GameObject GetLikeButton;
		public GameObject AddTimeButton;
		public GameObject BossButton;
		public GameObject ChangeWordButton;
		public GameObject QuitButton;

		/// <summary>
		/// Row objects are reused: ComeInfoUnion adds rows only when there are more members than
		/// rows and hides the surplus, never destroying any.
		/// </summary>
		List<GameObject> list_memberItems = new List<GameObject>();
		/// <summary>
		/// 0 until a row calls ChoseMember, and kept across redraws, so the member buttons act on
		/// the last clicked id.
		/// </summary>
		int chosen_world_id;

		public bool IsOpen
		{
			get { return gameObject.activeInHierarchy; }
		}

		void Awake()
		{
			Ins = this;
			Bind(CloseButton, "ClosePanel");
			Bind(WorshipButton, "Worship");
			Bind(KickButton, "Kick");
			Bind(SetOldMemberButton, "SetOldMember");
			Bind(SetLeaderButton, "SetLeader");
			Bind(GetLikeButton, "GetLike");
			Bind(AddTimeButton, "AddTime");
			Bind(BossButton, "FightBoss");
			Bind(ChangeWordButton, "ChangeWord");
			Bind(QuitButton, "Quit");
		}

		void Bind(GameObject button, string fun)
		{
			// Each click sends fun as a message to this panel on OnClick.
			button.AddComponent<UIButtonMessage>().target = gameObject;
			button.GetComponent<UIButtonMessage>().functionName = fun;
			button.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
		}

		void OnDestroy()
		{
			if (Ins == this)
			{
				Ins = null;
			}
		}

		public void ClosePanel()
		{
			gameObject.SetActive(false);
		}

		public void re_login_game()
		{
			ClosePanel();
		}

		public void InitNow_Union()
		{
			// The panel is shown and the join window hidden before drawing; this draw uses the
			// cached data, and a fresh member list is requested afterwards.
			gameObject.SetActive(true);
			PopInformationWindow.ins.UnionJoinMsg.SetActive(false);
			ComeInfoUnion();
			UnionManager.Instance.RequestUnionList();
		}

		// 家族数据刷新
		public void ComeInfoUnion()
		{
			UnionData data = UnionManager.Instance.theUinion;
			UnionName.text = data.union.name;
			UnionID.text = LocalizedStrings.Instance.UnionID + data.union.Id;
			MemberNum.text = data.union.curCount + "/" + data.union.maxCount;
			UnionWord.text = data.union.declaration;
			UnionCoin.text = PlayerManager.Ins.theMe.unionCoin.ToString();
			BossInfo.text = "Lv." + data.Dungeon.boss_lvl + " x" + data.Dungeon.boss_refresh_times;
			// Example: 5 rows and 8 members add 3 rows; 8 rows and 6 members add none and hide the
			// last 2.
			for (int i = list_memberItems.Count; i < data.list_member.Count; i++)
			{
				GameObject item = (GameObject)Instantiate(MemberItemPrefab);
				item.transform.parent = MembersGrid.transform;
				item.transform.localScale = Vector3.one;
				list_memberItems.Add(item);
			}
			for (int i = 0; i < list_memberItems.Count; i++)
			{
				list_memberItems[i].SetActive(i < data.list_member.Count);
				if (i < data.list_member.Count)
				{
					UnionMemberInfo member = data.list_member[i];
					lgunionItem row = list_memberItems[i].GetComponent<lgunionItem>();
					row.SetUnionId(member.world_id);
					row.SetUnionName(member.name);
					row.SetLimitLevel(0, member.Level);
					// member_job 2 shows the UnionHuizhang text, 1 UnionZhanglao, and any other
					// value UnionChengyuan.
					row.SetUnionWord(member.member_job == 2 ? LocalizedStrings.Instance.UnionHuizhang : member.member_job == 1 ? LocalizedStrings.Instance.UnionZhanglao : LocalizedStrings.Instance.UnionChengyuan);
					row.SetFun(gameObject, "ChoseMember");
				}
			}
			// Asks the grid to lay rows out again after rows were added or hidden.
			MembersGrid.GetComponent<UIGrid>().repositionNow = true;
		}

		void ChoseMember(int world_id)
		{
			chosen_world_id = world_id;
		}

		void Worship() { UnionManager.Instance.RequestMemberAction(chosen_world_id); }
		void Kick() { UnionManager.Instance.RequestKickMember(chosen_world_id); }
		void SetOldMember() { UnionManager.Instance.RequestSetMemberPosition(chosen_world_id, 1); }
		void SetLeader() { UnionManager.Instance.RequestSetMemberPosition(chosen_world_id, 2); }
		void GetLike() { UnionManager.Instance.RequestDisband(); }
		void AddTime() { UnionManager.Instance.RequestAddFubenTime(); }
		void FightBoss() { UnionManager.Instance.RequestMemberInfo(UnionManager.Instance.FunbeBossId); }

		void ChangeWord()
		{
			string word = TextFilter.a(WordInputText.text);
			// The filtered text is sent as Base64 of its UTF-8 bytes.
			UnionManager.Instance.RequestUnionByName(System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(word)));
		}

		void Quit()
		{
			UnionConfig cfg = ConfigHub.Ins.a(19) as UnionConfig;
			// The two config times are formatted into the confirmation text, and the quit request
			// is sent only if the player confirms.
			NoticeMsg.Ins.CallNoticeMsg(string.Format(LocalizedStrings.Instance.UnionQuit, cfg.leave_can_join_last_union_time, cfg.leave_can_join_time), delegate(bool ok)
			{
				if (ok)
				{
					UnionManager.Instance.RequestQuitUnion();
				}
			});
		}

		public void AfterChangeSetUpdateUI() { ComeInfoUnion(); }
		public void AfterChangeWordUpdateUI() { ComeInfoUnion(); }
		/// <summary>
		/// Kicks and position changes fetch the member list again instead of redrawing from the
		/// cache.
		/// </summary>
		public void AfterKickSuccessUndateUI() { UnionManager.Instance.RequestUnionList(); }
		public void AfterSetSuccessUpdateUI() { UnionManager.Instance.RequestUnionList(); }
		public void AfterChoseMemberInfoUpdateUI() { NoticeMsg.Ins.CallNoticeMsg1Prefab(LocalizedStrings.Instance.UnionLikeGodSuccess, 0); }
		public void AfterGetLike_Big_Gold() { ComeInfoUnion(); }
		public void AfterAddTimeUpdateUI() { NoticeMsg.Ins.CallNoticeMsg1Prefab(LocalizedStrings.Instance.UnionAddFubenTime, 0); ComeInfoUnion(); }
		public void AfterManageMember() { ComeInfoUnion(); }

		public void AfterQuitUnion()
		{
			NoticeMsg.Ins.CallNoticeMsg1Prefab(LocalizedStrings.Instance.UnionQuitSuccess, 0);
			ClosePanel();
		}
	}
}
