using UnityEngine;

/// <summary>
/// Relays a click as nClickId to EvolutionExchangeMagLogic.CallFunc, so several buttons can share
/// one handler.
/// </summary>
public class btEvolutionExchangeMagEvent : MonoBehaviour {

	public int nClickId;
	public EvolutionExchangeMag EvolutionExchangeMagLogic;

	void OnClick()
	{
		if (EvolutionExchangeMagLogic)
		{
			EvolutionExchangeMagLogic.CallFunc(nClickId);	
		}
	}
}
