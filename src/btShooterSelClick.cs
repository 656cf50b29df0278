using UnityEngine;

public class btShooterSelClick : MonoBehaviour {

	/// <summary>
	/// Called when the object with the specified scriptName gets clicked like Button or Toggle.
	/// </summary>
	void OnClick()
	{
		SoundMag.Ins.Play("EUI45", false, Battle.PlayTrackKind.PT_Effect);
		SoundMag.Ins.Play("BUI1", false, Battle.PlayTrackKind.PT_Effect);
		// Plays the shooter's sound along with the click, then switches the selected job to
		// shooter.
		App.Babies.RoleCreator.Ins.SelectRole(Attributes.JobKind.JI_shooter);
	}
	
	
}
