using System.Collections.Generic;
using UnityEngine;
using Battle;

//战场/竞技场奖励面板
public class uiBattleFieldRewardMag : MonoBehaviour
{
	public static uiBattleFieldRewardMag inst;

	void Awake()
	{
		inst = this;
	}

	void OnDestroy()
	{
		if (inst == this)
		{
			inst = null;
		}
	}

	//type: 0 战场, 1 竞技场
	public void openBattleFieldReward(RewardEntry reward, List<RewardEntry> rewardList, int type)
	{
		throw new System.NotImplementedException();
	}
}
