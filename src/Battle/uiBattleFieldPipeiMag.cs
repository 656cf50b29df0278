using UnityEngine;
using App.GameFlags;

namespace Battle
{
	// 战场匹配界面 (UI_BattleField (2D))
	public class uiBattleFieldPipeiMag : MonoBehaviour
	{
		public uiBattleFieldMag fieldMag;
		private bool is_event_set;

		public void setEventCenter()
		{
			if (is_event_set)
			{
				return;
			}
			is_event_set = true;
			EventDispatcher<int>.Subscribe(GameEvents.BATTLE_SO_NEXT_2, openPipeiUIData);
		}

		void OnDestroy()
		{
			if (is_event_set)
			{
				EventDispatcher<int>.Unsubscribe(GameEvents.BATTLE_SO_NEXT_2, openPipeiUIData);
			}
		}

		public void openPipeiUI(uiBattleFieldMag mag, bool direct)
		{
			fieldMag = mag;
			gameObject.SetActive(true);
		}

		// 显示匹配到的对手 (BattleManager.pipeiBattleInfo)
		public void openPipeiUIData(int code)
		{
			throw new System.NotImplementedException();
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
			BattleManager.Instance.RequestNextBattle();
		}

		public void goinBattle(int type)
		{
			throw new System.NotImplementedException();
		}

		public void lingqujiangli()
		{
			throw new System.NotImplementedException();
		}

		public void lingquliansheng()
		{
			throw new System.NotImplementedException();
		}
	}
}
