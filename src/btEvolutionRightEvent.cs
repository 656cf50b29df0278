using UnityEngine;

/// <summary>
/// Forwards a click to EvolutionRightMagLogic.CallFunc with nClickId, skipping it when unassigned.
/// </summary>
public class btEvolutionRightEvent : MonoBehaviour {

	public int nClickId;
	public EvolutionRightMag EvolutionRightMagLogic;

	void OnClick()
	{
		if (EvolutionRightMagLogic)
		{
			EvolutionRightMagLogic.CallFunc(nClickId);	
		}
	}
}
