/*
 * Lazily located singleton that returns the current team's combat heroes and the callable babies
 * in the package, keeping the last fetched list of each.
 */
using UnityEngine;
using System.Collections.Generic;
using App.Babies;
using AiOrders;
using Attributes;

public class lgHeroDefine : MonoBehaviour
{
	private static lgHeroDefine instance;
	private List<HeroData > combatHeroes = new List <HeroData >();
	private List<HeroData > packageHeroes = new List <HeroData >();
	public bool WriteMark;
	public bool OpenByHeroList;
	public HeroCard_CBMsg ShowHeroMsg;
	public EmployData thisHelper;
	public int IsFriend;
	public static lgHeroDefine Instance
	{
		get
		{
			// Unity's bool test also treats a destroyed component as missing, so the lookup reruns
			// and attaches one to MainGameLogic if absent.
			if(!instance)
			{
				GameObject mainLogic = GameObject.Find("MainGameLogic");
				if(mainLogic)
				{instance = mainLogic.GetComponent<lgHeroDefine>();}
				if(!instance)
				{instance = mainLogic.gameObject.AddComponent<lgHeroDefine>();}
			}
			return instance;
		}
	}

	public List<HeroData > GetHeroCombatList()
	{
		// Refetched on every call; the field only holds the latest result.
		combatHeroes = TeamManager.Instance .GetTeamRoles ();
		return combatHeroes;
	}
	
	public List<HeroData > GetHeroListInPackage()
	{
		List<HeroData > babies = BabyPackManager.Ins.GetCallableBabies();
		packageHeroes = babies;
		return packageHeroes;
	}
}
