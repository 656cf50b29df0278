using UnityEngine;

/// <summary>
/// On click, passes this button's nClickId to the assigned EvolutionItem's CallFunc.
/// </summary>
public class btEvolutionItemEvent : MonoBehaviour {

	public int nClickId;
	public EvolutionItem EvolutionItemLogic;

	void OnClick()
	{
		if (EvolutionItemLogic)
		{
			EvolutionItemLogic.CallFunc(nClickId);	
		}
	}
}
