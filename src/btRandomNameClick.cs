using UnityEngine;
using App.Babies;

public class btRandomNameClick : UnityEngine.MonoBehaviour {

	/// <summary>
	/// Called when the object with the specified scriptName gets clicked like Button or Toggle.
	/// </summary>
	void OnClick()
	{
		SoundMag.Ins.Play("BUI1", false, Battle.PlayTrackKind.PT_Effect);
		// Plays the click sound first, then RoleCreator fills in a random name.
		RoleCreator.Ins.ApplyRandomName();
	}


	
}
