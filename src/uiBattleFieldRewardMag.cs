/*
 * Shows the reward panel and fills one label with the main reward's name, then one line per extra
 * reward.
 */
using System.Collections.Generic;
using UnityEngine;
using Battle;

//战场/竞技场奖励面板
public class uiBattleFieldRewardMag : MonoBehaviour
{
	public static uiBattleFieldRewardMag inst;
	public UILabel RewardLabel;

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
		gameObject.SetActive(true);
		List<string> names = new List<string>();
		names.Add(reward.name);
		// A null rewardList is allowed and gives only the main reward line.
		for (int i = 0; rewardList != null && i < rewardList.Count; i++)
		{
			// A count above zero is appended as " x<count>", e.g. times 3 gives "Gold x3"; zero or
			// less shows the bare name.
			names.Add(rewardList[i].name + (rewardList[i].times > 0 ? " x" + rewardList[i].times : string.Empty));
		}
		RewardLabel.text = string.Join("\n", names.ToArray());
	}
}
