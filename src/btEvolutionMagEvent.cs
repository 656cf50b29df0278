using UnityEngine;

public class btEvolutionMagEvent : MonoBehaviour {

	public int nClickId;
	public EvolutionMag EvolutionMagLogic;

	void OnClick()
	{
		// Unity's object truth test is false when the field is unassigned or destroyed.
		if (EvolutionMagLogic)
		{
			EvolutionMagLogic.CallFunc(nClickId);	
		}
	}
}
