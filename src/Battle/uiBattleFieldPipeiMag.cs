/*
 * Battlefield matchmaking panel: it shows the matched foe and the win count, and lets the player
 * request a new match, challenge the foe and collect rewards. Button handlers are attached once
 * through setEventCenter. Match replies arrive on BATTLE_SO_NEXT_2, which redraws the panel from
 * BattleManager. A challenge subscribes to BATTLE_START for one reply only; on success it switches
 * to the fight state and asks MainGameLogic to load the PK scene.
 */
using UnityEngine;
using App.GameFlags;
using BattleModel;

namespace Battle
{
	// 战场匹配界面 (UI_BattleField (2D))
	public class uiBattleFieldPipeiMag : MonoBehaviour
	{
		uiBattleFieldMag fieldMag;
		public UILabel FoeName;
		public UILabel FoeLevel;
		public UILabel WinCount;
		public GameObject RewardButton;
		public GameObject ComboButton;
		private bool is_event_set;
		// 按钮 (uiBattleFieldPipeiEvt.sort): 返回, 匹配, 布阵, 战斗, 领奖励, 领连胜奖励
		static readonly string[] buttons = { "bt_back", "bt_match", "bt_formation", "bt_fight", "RewardButton", "ComboButton" };

		public void setEventCenter()
		{
			// The flag stops a reopened panel from adding a second event component to each button
			// and from subscribing the handler twice.
			if (is_event_set)
			{
				return;
			}
			is_event_set = true;
			EventDispatcher<int>.Subscribe(GameEvents.BATTLE_SO_NEXT_2, openPipeiUIData);
			for (int i = 0; i < buttons.Length; i++)
			{
				// Each button's array position becomes its sort value; for example, bt_fight gets
				// 3, so reordering the array changes the action a button fires.
				uiBattleFieldPipeiEvt evt = transform.Find(buttons[i]).gameObject.AddComponent<uiBattleFieldPipeiEvt>();
				evt.sort = i;
				evt.mainMag = this;
			}
		}

		void OnDestroy()
		{
			if (is_event_set)
			{
				// Unsubscribes only when setEventCenter has run, matching its single subscription.
				EventDispatcher<int>.Unsubscribe(GameEvents.BATTLE_SO_NEXT_2, openPipeiUIData);
			}
		}

		public void openPipeiUI(uiBattleFieldMag mag, bool direct)
		{
			fieldMag = mag;
			gameObject.SetActive(true);
			if (direct)
			{
				openPipeiUIData(0);	//战斗回来或继续战场: battleOver / init 已带回连胜和对手
			}
		}

		// 显示匹配到的对手 (BattleManager.pipeiBattleInfo)
		public void openPipeiUIData(int code)
		{
			// A nonzero code means the request failed, so the current display is left unchanged.
			if (code != 0)
			{
				return;
			}
			FightResult info = BattleManager.Instance.pipeiBattleInfo;
			FoeName.text = info.thisFightPlayer.player.nickName;
			FoeLevel.text = "Lv." + info.thisFightPlayer.player.lvl;
			WinCount.text = info.zhanci.ToString();
			lgShowPlayerInfoEve show = FoeName.gameObject.GetComponent<lgShowPlayerInfoEve>();
			show.SetRoleInfo(info.thisFightPlayer);
			show.isShowTeam = show.isShowAddDelBt = true;
			// Each collect button shows only while its reward is still set; the collect handlers
			// clear the reward and redraw, which hides the button.
			RewardButton.SetActive(BattleManager.Instance.fightResult.curReward != null);
			ComboButton.SetActive(BattleManager.Instance.fightResult.reward != null);
		}

		// 回到战场主界面
		public void goinBattleFieldMag()
		{
			gameObject.SetActive(false);
			if (fieldMag != null)
			{
				fieldMag.tryOpenUI(true);
			}
		}

		// 战场数据失效: 重新请求后回到主界面
		public void goinBattleFieldMagGetData(int code)
		{
			BattleManager.Instance.ResetBattleState();
			goinBattleFieldMag();
		}

		// 匹配对手
		public void startPipeiduishou()
		{
			BattleManager.Instance.RequestSkipBattle();	//回复 BATTLE_SO_NEXT_2 到本界面
		}

		// 挑战匹配到的对手 (battlefield.battleStart; type 1 挑战, 2 全力以赴), 可以开打就进入战斗
		public void goinBattle(int type)
		{
			BattleManager2.Ins.formation = BattleManager2.FormationKind.kJDC;	//战场阵容, 结算按它列出英雄
			BattleManager2.Ins.PrepareFormation();
			EventDispatcher<int>.Subscribe(GameEvents.BATTLE_START, enterBattle);
			// type is 1 or 2 and the request sends type minus one, so a normal challenge sends 0
			// and an all-out challenge sends 1.
			BattleManager.Instance.RequestChallenge(BattleManager.Instance.pipeiBattleInfo.thisFightPlayer.world_uuid, type - 1);
		}

		void enterBattle(int code)
		{
			// The handler unsubscribes before checking the code, so a failed challenge leaves no
			// listener waiting for a later BATTLE_START.
			EventDispatcher<int>.Unsubscribe(GameEvents.BATTLE_START, enterBattle);
			if (code != 0)
			{
				return;
			}
			BattleManager.Instance.battleRs = 1;
			PlayerManager.Ins.ComeFrom = 2;
			PlayerManager.Ins.From2Menu = (int)App.Inventory.DungeonCategory.BattleField;
			PlayerManager.Ins.mainState.TryChangeState("fightState");
			GameObject logic = GameObject.Find("MainGameLogic");
			if (logic)
			{
				// With DontRequireReceiver, each message does nothing if no script on
				// MainGameLogic handles it.
				logic.SendMessage("SetDuType", (int)Battle2.BattleModeKind.PK, SendMessageOptions.DontRequireReceiver);
				logic.SendMessage("SetPKRole", BattleManager.Instance.pipeiBattleInfo.thisFightPlayer, SendMessageOptions.DontRequireReceiver);
				logic.SendMessage("loadBattleScene", BattleManager.Instance.GetBattleField(), SendMessageOptions.DontRequireReceiver);
			}
		}

		// 本场奖励已由服务器发放: 领取后收起
		public void lingqujiangli()
		{
			BattleManager.Instance.fightResult.curReward = null;
			openPipeiUIData(0);
		}

		public void lingquliansheng()
		{
			BattleManager.Instance.ClearReward();
			openPipeiUIData(0);
		}
	}
}
