/*
 * On each click, hands nClickId to the assigned lgMyAvatarMag's CallFunc; does nothing if none is
 * assigned.
 */
using UnityEngine;

public class btEvolutionEvent : MonoBehaviour {

	public int nClickId;
	public lgMyAvatarMag lgMyAvatarMagLogic;

	void OnClick()
	{
		if (lgMyAvatarMagLogic)
		{
			lgMyAvatarMagLogic.CallFunc(nClickId);	
		}
	}
}
