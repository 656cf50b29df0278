/*
 * A summon panel that exposes its live instance through Ins. On a summon reply it gives the
 * normal-call config to lgSummonShowResultMag, which shows the result and keeps this object as its
 * target.
 */
using UnityEngine;

//英雄召唤面板
public class lgHeroCall : MonoBehaviour
{
	public static lgHeroCall Ins;

	void Awake()
	{
		Ins = this;
	}

	void OnDestroy()
	{
		if (Ins == this)
		{
			Ins = null;
		}
	}

	//召唤应答 (MeEventListener.SummonCreater): 成功则在面板上展示召唤结果, 再来一次仍回到这里
	void HeroSucceedSummon()
	{
		lgSummonShowResultMag result = GetComponent<lgSummonShowResultMag>();
		result.SummonheroObj = gameObject;
		result.SetcallNeedCfg(App.GameFlags.BabySummonConfig.Ins.A((int)Interface.SummonCallKind.normalcall));
		result.ShowSummonResult(Interface.SummonCallKind.normalcall);
	}

	//重新登录时关闭面板
	public void re_login_game()
	{
		gameObject.SetActive(false);
	}
}
